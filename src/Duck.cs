/*
 * Owns the duck's outfit: for each slot type it keeps the live dress instance, the prefab the
 * player chose, and any active mutation that substitutes a variant dress. Start builds the slot
 * lookup, loads saved choices from PlayerPrefs into nowDressed, then DressUp instantiates the
 * default dresses followed by the saved ones and poses the slots with defaultState. Dress changes
 * go through DressUpInternal, which routes the prefab through the slot's mutation, destroys the
 * old instance and parents a fresh clone under the slot, while StoreDress and StoreUndress keep
 * PlayerPrefs and nowDressed in step. Animation states and frames reuse the same slot lookup to
 * move slots and swap dresses.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Duck : MonoSingleton<Duck>
{
    public Slot[] slots;
    public List<Dress> defaultDresses;

    /// <summary>
    /// Live cloned instances currently shown, one per slot type; each clone's prefab field points
    /// back to the prefab it came from.
    /// </summary>
    Dictionary<Slot.Type, Dress> dresses = new Dictionary<Slot.Type, Dress>();
    /// <summary>
    /// First Slot found for each type in slots; later entries of the same type are ignored.
    /// </summary>
    Dictionary<Slot.Type, Slot> slotsList = new Dictionary<Slot.Type, Slot>();
    /// <summary>
    /// Prefabs the player has chosen, keyed by slot; this is what gets saved and what DressUp
    /// re-applies, kept apart from the live instances.
    /// </summary>
    Dictionary<Slot.Type, Dress> nowDressed = new Dictionary<Slot.Type, Dress>();

    /// <summary>
    /// At most one mutation per slot type; mutations whose slotType is none go into otherMutations
    /// instead, with no limit.
    /// </summary>
    Dictionary<Slot.Type, Mutation> mutations = new Dictionary<Slot.Type, Mutation>();
    List<Mutation> otherMutations = new List<Mutation>();

    public DuckAnimState defaultState;
    public DuckAnimState currState;

    public Sprite skin;

    public ThinkAnim think;

    public AudioClip newDressSound;

    public Dress pewds;

    public AudioClip undressSound;
    public AudioClip quakSound;

    public DuckAnimation happy;

    public GameObject pooAnim;
    public AudioClip pooSound;

    public IEnumerable<Dress> NowDressed()
    {
        return nowDressed.Values;
    }

    public void ApplyMutation(Mutation mutation, bool init = false, bool sound = true)
    {
        // A new mutation for an occupied slot disables the old one before taking its place, so
        // only the latest stays enabled; init is passed on to Disable and Enable, and when true it
        // also suppresses the sound and clouds below.
        if (mutation.slotType != Slot.Type.none)
        {
            if (mutations.ContainsKey(mutation.slotType))
            {
                mutations[mutation.slotType].Disable(init);
                mutations[mutation.slotType] = mutation;
            }
            else
                mutations.Add(mutation.slotType, mutation);
        }
        else
            otherMutations.Add(mutation);

        mutation.Enable(init);

        if (!init && sound)
            AudioPlayer.Instance().Play(newDressSound);

        // Clouds appear only when the duck has a slot of the mutation's type to place them at.
        if (!init && slotsList.ContainsKey(mutation.slotType))
            GameController.Instance().Clouds(slotsList[mutation.slotType].transform.position);

        GameAction.TriggerAction(GameAction.Type.mutationApplied, mutation);
    }

    public bool HaveMutation(Mutation mutation)
    {
        // A slot type with no entry falls back to the list of untyped mutations.
        if (!mutations.ContainsKey(mutation.slotType))
        {
            if (!otherMutations.Contains(mutation))
                return false;

            return true;
        }

        // Only the mutation currently holding its slot counts; one that was replaced returns
        // false.
        return mutations[mutation.slotType] == mutation;
    }

    void Start()
    {
        // The lookup must exist before dressing, since DressUpInternal and ApplyState parent and
        // move dresses through it.
        slotsList.Clear();
        for (int i = 0; i < slots.Length; i++)
        {
            if (!slotsList.ContainsKey(slots[i].type))
                slotsList.Add(slots[i].type, slots[i]);
        }

        MutationsController.Instance().Initialize();

        RestoreDresses();
        DressUp();

        // Tasker receives the restored choices from nowDressed, not the default dresses.
        Tasker.Instance().ApplyDresses(nowDressed.Values);
    }

    void Update()
    {

    }

    public void ShowThink(bool pressed = false)
    {
        // Fires duckTouched first, then shows the think bubble for the current task's target.
        GameAction.TriggerAction(GameAction.Type.duckTouched);
        think.Show(Tasker.Instance().GetCurrentTask().target);
    }

    public void ApplyState(DuckAnimState state)
    {
        if (state == null)
            return;

        currState = state;

        // Parameters for slot types the duck lacks are skipped; the state still becomes currState.
        for (int i = 0; i < state.parameters.Length; i++)
        {
            if (slotsList.ContainsKey(state.parameters[i].slot))
                ApplyParametersForSlot(state.parameters[i], slotsList[state.parameters[i].slot]);
        }
    }

    void ApplyParametersForSlot(DuckStateParameter parameter, Slot slot)
    {
        // Sets the slot's transform first, then, if the parameter names a dress, swaps it in
        // through the slot's current mutation.
        slot.transform.localPosition = parameter.position;
        slot.transform.localRotation = Quaternion.Euler(parameter.rotation);
        slot.transform.localScale = parameter.scale;

        if (parameter.dress != null)
        {
            Mutation mutation = null;
            if (mutations.ContainsKey(slot.type))
                mutation = mutations[slot.type];

            Dress dress = parameter.dress;
            if (mutation != null)
                dress = mutation.GetMutation(dress);

            // Passing clouds as false dresses quietly: no clouds and no dressed or undressed
            // events.
            DressUpInternal(dress, false);
        }
    }

    public void ApplyAnimationFrame(DuckAnimFrame frame)
    {
        if (frame == null)
            return;

        for (int i = 0; i < frame.parameters.Count; i++)
        {
            // Unlike ApplyState, a frame does not change currState, and every slot it touches is
            // activated after posing.
            DuckSlotState parameter = frame.parameters[i];
            if (!slotsList.ContainsKey(parameter.slot))
                continue;

            if (parameter.dress != null)
            {
                Mutation mutation = null;
                if (mutations.ContainsKey(parameter.slot))
                    mutation = mutations[parameter.slot];

                Dress dress = parameter.dress;
                if (mutation != null)
                    dress = mutation.GetMutation(dress);

                DressUpInternal(dress, false);
            }

            Slot slot = slotsList[parameter.slot];

            slot.transform.localPosition = parameter.position;
            slot.transform.localRotation = Quaternion.Euler(parameter.rotation);
            slot.transform.localScale = parameter.scale;
            slot.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Records and saves a dress as chosen without creating any instance, so the visible duck is
    /// unchanged until the next DressUp.
    /// </summary>
    public void DressUpInvisible(Dress dress)
    {
        Mutation mutation = null;
        if (mutations.ContainsKey(dress.slotType))
            mutation = mutations[dress.slotType];

        if (mutation != null)
            dress = mutation.GetMutation(dress);

        if (nowDressed.ContainsKey(dress.slotType))
        {
            // The replaced choice is reported to Tasker and as an undressed event; the new one is
            // only reported as an event, not through Tasker.Dressed.
            Tasker.Instance().Undressed(nowDressed[dress.slotType]);

            GameAction.TriggerAction(GameAction.Type.itemUndressed, nowDressed[dress.slotType]);
        }

        GameAction.TriggerAction(GameAction.Type.itemDressed, dress);

        StoreDress(dress);
    }

    /// <summary>
    /// clouds marks a visible change: it plays the sound and compares with the worn item, so
    /// re-dressing the same prefab counts as IsHappyJump while a different one reports the swap to
    /// Tasker. Without clouds, or with an empty slot, only Dressed is reported.
    /// </summary>
    public void DressUp(Dress dress, bool clouds)
    {
        if (clouds)
            AudioPlayer.Instance().Play(newDressSound);

        if (clouds && dresses.ContainsKey(dress.slotType))
        {
            if (dresses[dress.slotType].prefab != dress)
            {
                Tasker.Instance().Undressed(dresses[dress.slotType].prefab);
                Tasker.Instance().Dressed(dress);
            }
            else
                Tasker.Instance().IsHappyJump(dress);
        }
        else
            Tasker.Instance().Dressed(dress);

        DressUpInternal(dress, clouds);

        // The choice is saved only when the new live instance came from this very prefab; if the
        // slot's mutation returned a different dress, the saved choice is left as it was.
        if (dresses[dress.slotType].prefab == dress)
            StoreDress(dress);
    }

    void DressUpInternal(Dress dress, bool clouds)
    {
        // The slot's mutation may replace the requested prefab with a variant, and everything
        // below uses the variant, including the dictionary key.
        Mutation mutation = null;
        if (mutations.ContainsKey(dress.slotType))
            mutation = mutations[dress.slotType];

        if (mutation != null)
            dress = mutation.GetMutation(dress);

        if (dresses.ContainsKey(dress.slotType))
        {
            if (clouds)
                GameAction.TriggerAction(GameAction.Type.itemUndressed, dresses[dress.slotType].prefab);

            // Replacement always destroys the old instance and clones the new prefab; Unity
            // completes the destroy at the end of the frame.
            Destroy(dresses[dress.slotType].gameObject);
            dresses[dress.slotType] = Dress.Create(dress);

            if (slotsList.ContainsKey(dress.slotType))
            {
                dresses[dress.slotType].transform.SetParent(slotsList[dress.slotType].transform);
                // Scale is reset to one after parenting so the clone takes on the slot's scale.
                dresses[dress.slotType].transform.localScale = Vector3.one;
            }

            // Apply sets the local pose from the prefab's fields, and ApplySkin gives the clone
            // the duck's current skin sprite.
            dresses[dress.slotType].Apply(clouds);
            dresses[dress.slotType].ApplySkin(skin);

            if (clouds)
                GameAction.TriggerAction(GameAction.Type.itemDressed, dress);
        }
        else
        {
            Dress clone = Dress.Create(dress);

            if (slotsList.ContainsKey(dress.slotType))
            {
                clone.transform.SetParent(slotsList[dress.slotType].transform);
                clone.transform.localScale = Vector3.one;
            }
            dresses.Add(dress.slotType, clone);
            clone.Apply(clouds);
            clone.ApplySkin(skin);

            if (clouds)
                GameAction.TriggerAction(GameAction.Type.itemDressed, dress);
        }
    }

    public Dress PlaceDress(Dress dress)
    {
        // Creates and poses a clone on its slot without recording it in dresses or nowDressed, so
        // Undress, UndressAll and skin changes do not reach it.
        Dress d = Dress.Create(dress);

        if (slotsList.ContainsKey(dress.slotType))
        {
            d.transform.SetParent(slotsList[dress.slotType].transform);
            d.transform.localScale = Vector3.one;
        }

        d.Apply(false);
        d.ApplySkin(skin);

        return d;
    }

    public Dress GetDress(Slot.Type slot)
    {
        // Returns the live instance in the slot, or null if the slot is empty.
        if (dresses.ContainsKey(slot))
            return dresses[slot];

        return null;
    }

    public Dress GetDefaultDress(Slot.Type slot)
    {
        // Returns the first default prefab for the slot, or null if none matches.
        for (int i = 0; i < defaultDresses.Count; i++)
        {
            if (defaultDresses[i].slotType == slot)
                return defaultDresses[i];
        }

        return null;
    }

    public void Undress(Dress dress)
    {
        // Expects the live instance from dresses: the slot entry is cleared by the dress's slot
        // type, and the object passed in is the one destroyed.
        if (!dresses.ContainsKey(dress.slotType))
            return;

        AudioPlayer.Instance().Play(undressSound);

        GameAction.TriggerAction(GameAction.Type.itemUndressed, dresses[dress.slotType].prefab);

        Tasker.Instance().Undressed(dress.prefab);

        // StoreUndress removes the choice and writes -1, so the item stays off after a restart.
        StoreUndress(dress);

        if (dresses.ContainsKey(dress.slotType))
        {
            dresses.Remove(dress.slotType);
            Destroy(dress.gameObject);
        }
    }

    public void UndressAll()
    {
        // Clears only the live instances; nowDressed and PlayerPrefs keep the choices, so a later
        // DressUp restores them.
        foreach (Dress dress in dresses.Values)
        {
            Destroy(dress.gameObject);
        }

        dresses.Clear();
    }

    public void DressUp()
    {
        // Defaults go on first and saved choices then replace them slot by slot, since
        // DressUpInternal swaps any existing instance; a default hat plus a saved hat leaves only
        // the saved one.
        for (int i = 0; i < defaultDresses.Count; i++)
        {
            DressUpInternal(defaultDresses[i], false);
        }

        var list = new List<Dress>(nowDressed.Values);
        for (int i = 0; i < list.Count; i++)
        {
            DressUpInternal(list[i], false);
        }

        // Posing comes last, so the default state's slot transforms and any dresses it names take
        // precedence over what was set above.
        ApplyState(defaultState);
    }

    public void ApplySkin(Sprite newSkin)
    {
        // An unchanged sprite returns early; otherwise the new one is pushed to every live dress.
        if (newSkin == skin)
            return;

        skin = newSkin;

        foreach (Dress dress in dresses.Values)
        {
            dress.ApplySkin(newSkin);
        }
    }

    public void Reset()
    {
        // Zeroes three saved counters, disables every active mutation and clears both collections,
        // lets MutationsController drop its own state, fires fullReset and re-dresses; nowDressed
        // is not cleared, so saved dresses come back.
        PlayerPrefs.SetInt("mutantNumFoot", 0);
        PlayerPrefs.SetInt("mutantNum", 0);
        PlayerPrefs.SetInt("FireEggMutation", 0);

        foreach (Mutation mut in mutations.Values)
        {
            mut.Disable(false);
        }

        for (int i = 0; i < otherMutations.Count; i++)
        {
            otherMutations[i].Disable(false);
        }

        mutations.Clear();
        otherMutations.Clear();
        MutationsController.Instance().DropAll();
        GameAction.TriggerAction(GameAction.Type.fullReset);

        DressUp();
    }

    void RestoreDresses()
    {
        // -1 is the value written for an empty slot, so missing keys and undressed slots read the
        // same; each index is resolved through AllDresses for its slot type, and a null result
        // leaves the slot unchosen.
        nowDressed.Clear();
        int eyes = PlayerPrefs.GetInt("eye", -1);
        int glasses = PlayerPrefs.GetInt("glasses", -1);
        int hat = PlayerPrefs.GetInt("hat", -1);
        int back = PlayerPrefs.GetInt("back", -1);
        int neck = PlayerPrefs.GetInt("neck", -1);
        int tail = PlayerPrefs.GetInt("tail", -1);
        int wing = PlayerPrefs.GetInt("wing", -1);
        int chest = PlayerPrefs.GetInt("chest", -1);
        int skin = PlayerPrefs.GetInt("mask", -1);

        // Only these nine slot types are read back.
        Dress dress = AllDresses.Instance().GetDress(eyes, Slot.Type.eyes);
        if (dress != null)
            nowDressed.Add(Slot.Type.eyes, dress);

        dress = AllDresses.Instance().GetDress(glasses, Slot.Type.glasses);
        if (dress != null)
            nowDressed.Add(Slot.Type.glasses, dress);

        dress = AllDresses.Instance().GetDress(hat, Slot.Type.hat);
        if (dress != null)
            nowDressed.Add(Slot.Type.hat, dress);

        dress = AllDresses.Instance().GetDress(back, Slot.Type.back);
        if (dress != null)
            nowDressed.Add(Slot.Type.back, dress);

        dress = AllDresses.Instance().GetDress(neck, Slot.Type.neck);
        if (dress != null)
            nowDressed.Add(Slot.Type.neck, dress);

        dress = AllDresses.Instance().GetDress(tail, Slot.Type.tail);
        if (dress != null)
            nowDressed.Add(Slot.Type.tail, dress);

        dress = AllDresses.Instance().GetDress(wing, Slot.Type.wingItem);
        if (dress != null)
            nowDressed.Add(Slot.Type.wingItem, dress);

        dress = AllDresses.Instance().GetDress(chest, Slot.Type.chest);
        if (dress != null)
            nowDressed.Add(Slot.Type.chest, dress);

        dress = AllDresses.Instance().GetDress(skin, Slot.Type.skin);
        if (dress != null)
            nowDressed.Add(Slot.Type.skin, dress);

        GameAction.TriggerAction(GameAction.Type.mutationApplied);
    }

    void StoreDress(Dress dress)
    {
        // The prefab's index in AllDresses is saved under a key per slot type, matching the keys
        // RestoreDresses reads; slot types without a case get no key but are still recorded in
        // nowDressed.
        int ind = AllDresses.Instance().GetDressIndex(dress);

        switch (dress.slotType)
        {
            case Slot.Type.eyes:
                PlayerPrefs.SetInt("eye", ind);
                break;
            case Slot.Type.glasses:
                PlayerPrefs.SetInt("glasses", ind);
                break;
            case Slot.Type.hat:
                PlayerPrefs.SetInt("hat", ind);
                break;
            case Slot.Type.back:
                PlayerPrefs.SetInt("back", ind);
                break;
            case Slot.Type.neck:
                PlayerPrefs.SetInt("neck", ind);
                break;
            case Slot.Type.tail:
                PlayerPrefs.SetInt("tail", ind);
                break;
            case Slot.Type.wingItem:
                PlayerPrefs.SetInt("wing", ind);
                break;
            case Slot.Type.chest:
                PlayerPrefs.SetInt("chest", ind);
                break;
            case Slot.Type.skin:
                PlayerPrefs.SetInt("mask", ind);
                break;
            case Slot.Type.foot1:
                PlayerPrefs.SetInt("foot1", ind);
                break;
            case Slot.Type.foot2:
                PlayerPrefs.SetInt("foot2", ind);
                break;
        }

        if (nowDressed.ContainsKey(dress.slotType))
            nowDressed[dress.slotType] = dress;
        else
            nowDressed.Add(dress.slotType, dress);
    }

    void StoreUndress(Dress dress)
    {
        // A slot with no recorded choice only logs an error; its key is still reset to -1 below.
        if (!nowDressed.ContainsKey(dress.slotType))
            Debug.LogError("???");
        else
            nowDressed.Remove(dress.slotType);

        switch (dress.slotType)
        {
            case Slot.Type.eyes:
                PlayerPrefs.SetInt("eye", -1);
                break;
            case Slot.Type.glasses:
                PlayerPrefs.SetInt("glasses", -1);
                break;
            case Slot.Type.hat:
                PlayerPrefs.SetInt("hat", -1);
                break;
            case Slot.Type.back:
                PlayerPrefs.SetInt("back", -1);
                break;
            case Slot.Type.neck:
                PlayerPrefs.SetInt("neck", -1);
                break;
            case Slot.Type.tail:
                PlayerPrefs.SetInt("tail", -1);
                break;
            case Slot.Type.wingItem:
                PlayerPrefs.SetInt("wing", -1);
                break;
            case Slot.Type.chest:
                PlayerPrefs.SetInt("chest", -1);
                break;
            case Slot.Type.skin:
                PlayerPrefs.SetInt("mask", -1);
                break;
        }
    }

    /// <summary>
    /// Removes the skin from the record and destroys its object; DressUp then puts the default skin
    /// on.
    /// </summary>
    public void Exuviate()
    {
        // The sound plays even when no skin is worn.
        AudioPlayer.Instance().Play(undressSound);

        if (dresses.ContainsKey(Slot.Type.skin))
        {
            // StoreUndress runs first so nowDressed loses the skin and DressUp does not put the
            // same one back.
            StoreUndress(dresses[Slot.Type.skin]);

            GameAction.TriggerAction(GameAction.Type.itemUndressed, dresses[Slot.Type.skin].prefab);
            Tasker.Instance().Undressed(dresses[Slot.Type.skin].prefab);
            Destroy(dresses[Slot.Type.skin].gameObject);
            dresses.Remove(Slot.Type.skin);
        }

        DressUp();
    }

    public void Spit()
    {
        // Every worn item with a Mouth component spits, then the game controller runs its own
        // spit.
        foreach (Dress d in dresses.Values)
        {
            Mouth mouth = d.GetComponent<Mouth>();
            if (mouth != null)
                mouth.Spit();
        }

        GameController.Instance().Spit();
    }

    public void Quak()
    {
        // Same mouth effect as Spit plus the quack sound, without GameController.Spit.
        AudioPlayer.Instance().Play(quakSound);

        foreach (Dress d in dresses.Values)
        {
            Mouth mouth = d.GetComponent<Mouth>();
            if (mouth != null)
                mouth.Spit();
        }
    }

    public void HappyJump()
    {
        // Plays the happy animation once; without a DuckAnimator nothing happens, not even the
        // sound.
        DuckAnimator anim = GetComponent<DuckAnimator>();
        if (anim != null)
        {
            anim.Play(happy, 1, null);
            AudioPlayer.Instance().Play(quakSound);
        }
    }

    public void Poo()
    {
        pooAnim.SetActive(true);
        // The sound follows the animation after 0.2 seconds.
        DefferedExecution.Instance().Execute(() =>
        {
            AudioPlayer.Instance().Play(pooSound);
        }, 0.2f);
    }

    public void SetPos(Vector3 pos)
    {
        // Moves the parent in world space, taking the duck along with it.
        transform.parent.position = pos;
    }

    public void ApplyDefaultDresses()
    {
        // Rebuilds the slot lookup itself, so it does not depend on Start having run; unlike
        // DressUp() it skips the saved choices.
        slotsList.Clear();
        for (int i = 0; i < slots.Length; i++)
        {
            if (!slotsList.ContainsKey(slots[i].type))
                slotsList.Add(slots[i].type, slots[i]);
        }

        for (int i = 0; i < defaultDresses.Count; i++)
        {
            DressUpInternal(defaultDresses[i], false);
        }

        ApplyState(defaultState);
    }

    public void ApplyTransformForSlot(Slot.Type slotType, Vector3 p, Quaternion r, Vector3 s)
    {
        // Called by DuckAnimation's smoothing on each step; unknown slot types are ignored.
        if (!slotsList.ContainsKey(slotType))
            return;

        Slot slot = slotsList[slotType];
        slot.transform.localPosition = p;
        slot.transform.localRotation = r;
        slot.transform.localScale = s;
    }

    public bool IsDressed(Dress dress)
    {
        // Compares with the recorded prefab choice, not the live instance, so a prefab must be
        // passed; null gives false.
        if (dress == null)
            return false;

        if (nowDressed.ContainsKey(dress.slotType))
            return nowDressed[dress.slotType] == dress;

        return false;
    }
}

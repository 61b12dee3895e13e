/*
 * Runs a tutorial made of serialized step records while the saved stepsTutor value is 4 or less.
 * It blocks every GameAction the current step does not allow and moves on when the step's
 * finisAction fires. For each step, NextStep lifts the sprite renderers, colliders and canvases
 * under the step's gameObject onto the UI layer, recording their settings so it can restore them
 * when the step ends. Progress is saved after each step. After the last step the listener and
 * checker are removed, tutorialPassed fires and the object destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    [System.Serializable]
    public class TutorialStep
    {
        /// <summary>
        /// IsActionAllowed rejects any action absent from this list, so an empty list blocks every
        /// action.
        /// </summary>
        public List<GameAction.Type> allowedActions;
        public GameAction.Type finisAction;
        public GameObject gameObject;
        public GameObject hint;

        /// <summary>
        /// Saved to the stepsTutor preference when this step ends; a saved value above 4 makes the
        /// next Awake skip the tutorial.
        /// </summary>
        public int stepsTutor;
    }

    public List<TutorialStep> steps;

    TutorialStep currentStep = null;

    int stepsTutor = 0;

    /// <summary>
    /// One record per GameObject: exactly one of col, sr and canvas is set, along with that
    /// object's original sorting layer, order and layer. Collider records keep only the layer.
    /// </summary>
    struct StoredData
    {
        public Collider2D col;
        public SpriteRenderer sr;
        public Canvas canvas;
        public string layerName;
        public int order;
        public int layer;

        public string name;
    }

    List<StoredData> storedData = new List<StoredData>();
    /// <summary>
    /// Keeps each GameObject to one record: sprite renderers are recorded first, then colliders,
    /// then canvases, so an object holding several keeps only the first.
    /// </summary>
    List<GameObject> storedGameObjects = new List<GameObject>();

    void Awake()
    {
        Debug.LogError("Tutor Awake");

        // The saved progress: a finished tutorial (above 4) removes itself and keeps the prefs.
        stepsTutor = PlayerPrefs.GetInt("stepsTutor", 0);

        if (stepsTutor <= 4)
        {

            // DeleteAll clears every saved key, not only progress, before money is set to 7.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            CMoney.SetMoney(7);

            GameAction.AddListener(OnActionHappens);
            GameAction.AddChecker(IsActionAllowed);

            // Starting at -1 makes NextStep's increment land on step 0; with currentStep still
            // null, nothing is restored or saved.
            stepsTutor = -1;
            NextStep();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnActionHappens(GameAction.Type actionType, List<object> parameters)
    {
        if (currentStep.finisAction == actionType)
            NextStep();
    }

    bool IsActionAllowed(GameAction.Type actionType, List<object> parameters)
    {
        if (!(currentStep.allowedActions.Contains(actionType)))
            return false;

        return true;
    }

    void NextStep()
    {
        if (currentStep != null)
        {
            if (currentStep.hint != null)
                currentStep.hint.SetActive(false);

            // Each record is restored through whichever component it holds; records without a
            // sprite renderer are skipped here and handled by the next two passes.
            for (int i = 0; i < storedData.Count; i++)
            {
                if (storedData[i].name == "DefaultBody(Clone)")
                    Debug.Log($"There {storedData[i].name} {storedData[i].sr == null}{storedData[i].layer}");

                if (storedData[i].sr == null)
                    continue;

                storedData[i].sr.sortingLayerName = storedData[i].layerName;
                storedData[i].sr.sortingOrder = storedData[i].order;
                storedData[i].sr.gameObject.layer = storedData[i].layer;
            }

            for (int i = 0; i < storedData.Count; i++)
            {
                if (storedData[i].col == null)
                    continue;

                storedData[i].col.gameObject.layer = storedData[i].layer;
            }

            for (int i = 0; i < storedData.Count; i++)
            {
                if (storedData[i].canvas == null)
                    continue;

                storedData[i].canvas.sortingLayerName = storedData[i].layerName;
                storedData[i].canvas.sortingOrder = storedData[i].order;
                storedData[i].canvas.gameObject.layer = storedData[i].layer;
            }

            storedData.Clear();
            // The saved value is the record's stepsTutor field, not its index in steps.
            PlayerPrefs.SetInt("stepsTutor", currentStep.stepsTutor);
            PlayerPrefs.Save();
        }

        stepsTutor++;

        // Past the last record, for example index 3 with three steps, the tutorial ends here.
        if (stepsTutor >= steps.Count)
        {
            GameAction.RemoveListener(OnActionHappens);
            GameAction.RemoveChecker(IsActionAllowed);

            GameAction.TriggerAction(GameAction.Type.tutorialPassed);

            Destroy(gameObject);
            return;
        }

        currentStep = steps[stepsTutor];

        if (currentStep.gameObject != null)
        {
            storedData.Clear();
            storedGameObjects.Clear();

            SpriteRenderer[] renderers = currentStep.gameObject.GetComponentsInChildren<SpriteRenderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                StoredData s = new StoredData();

                if (storedGameObjects.Contains(renderers[i].gameObject))
                    continue;

                s.sr = renderers[i];
                s.layerName = renderers[i].sortingLayerName;
                s.order = renderers[i].sortingOrder;
                s.layer = renderers[i].gameObject.layer;

                s.name = renderers[i].gameObject.name;

                storedGameObjects.Add(renderers[i].gameObject);
                storedData.Add(s);

                renderers[i].sortingLayerName = "UI";
                // Example: order 3 becomes order 1008 on the UI sorting layer, and restoring puts
                // back 3 and the original layer name.
                renderers[i].sortingOrder += 1005;
                renderers[i].gameObject.layer = LayerMask.NameToLayer("UI");
            }

            // Colliders on objects that already have a record are skipped; the rest only move to
            // the UI physics layer.
            Collider2D[] colliders = currentStep.gameObject.GetComponentsInChildren<Collider2D>();
            for (int i = 0; i < colliders.Length; i++)
            {
                if (storedGameObjects.Contains(colliders[i].gameObject))
                    continue;

                StoredData s = new StoredData();
                s.col = colliders[i];
                s.layer = colliders[i].gameObject.layer;

                storedGameObjects.Add(colliders[i].gameObject);
                storedData.Add(s);

                colliders[i].gameObject.layer = LayerMask.NameToLayer("UI");
            }

            // Canvases follow the sprite pattern and are raised by 1005 on the UI sorting layer.
            Canvas[] canvases = currentStep.gameObject.GetComponentsInChildren<Canvas>();
            for (int i = 0; i < canvases.Length; i++)
            {
                if (storedGameObjects.Contains(canvases[i].gameObject))
                    continue;

                StoredData s = new StoredData();
                s.canvas = canvases[i];
                s.layerName = canvases[i].sortingLayerName;
                s.order = canvases[i].sortingOrder;
                s.layer = canvases[i].gameObject.layer;

                storedGameObjects.Add(canvases[i].gameObject);
                storedData.Add(s);

                canvases[i].sortingLayerName = "UI";
                canvases[i].sortingOrder += 1005;
                canvases[i].gameObject.layer = LayerMask.NameToLayer("UI");
            }
        }

        if (currentStep.hint != null)
        {
            currentStep.hint.SetActive(true);
        }
    }
}

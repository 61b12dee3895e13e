/*
 * Popup panel that shows, for a food index, its animated icon and a counter derived from the
 * current task number. Show fills the panel from the serialized data list and opens it through the
 * shared Popup, whose confirm callback simply hides it again.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HelperBG : MonoBehaviour {
    
    [Serializable]
    public class HelperBGData {
        public string name;
        public int foodNumber;
        public int backsToOpen;
        public List<Sprite> sprites;
    }

    public ImageAnimator foodIcon;
    public Text lblBacksToOpen;

    public List<HelperBGData> data;

    static Action OnHide;

    void Start() {
        
    }

    void Update () {

	}

    public void Show(int food) {
        // An index outside data does nothing, and the popup is not shown.
        if (food < 0 || food >= data.Count)
            return;

        // With backsToOpen 5 and current task number 3, the label reads "x3". The +1 counts the
        // current task as one still to go.
        lblBacksToOpen.text = "x" + (data[food].backsToOpen - 
            Tasker.Instance().GetCurrentTaskNum() + 1);

        foodIcon.SetSprites(data[food].sprites);
        
        Popup.Instance().SetCallbacks(() => {
            Popup.Instance().HideAnimated();
        }, null);
        Popup.Instance().ShowAnimated(this.gameObject);
    }
}

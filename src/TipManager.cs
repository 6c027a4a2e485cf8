/*
 * Keeps one tip panel across scene loads and cycles through tips. Each getNextTipText call returns
 * the current tip in the system language, then advances the index, going back to zero after the
 * last entry of the Hungarian list.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipManager : MonoBehaviour {

    public static TipManager i;
    public GameObject tipPanel;
    public Text tipText;

    private int nextTipIndex;

    private void Awake()
    {
        // The first instance becomes i and survives scene loads; any later copy destroys its own
        // GameObject.
        if (!i)
        {
            i = this;
            DontDestroyOnLoad(gameObject);
        } else
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start () {
        showTip();
    }
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void showTip()
    {
        tipPanel.SetActive(true);
        tipText.text = getNextTipText();
    }

    public void closeTip()
    {
        tipPanel.SetActive(false);
    }

    public void showNextTip()
    {
        tipText.text = getNextTipText();
    }

    private string getNextTipText()
    {
        string nextTipText = Application.systemLanguage == SystemLanguage.Hungarian ? Strings.hungarianTips[nextTipIndex] : Strings.englishTips[nextTipIndex];
        // Example: with 3 tips the index runs 0, 1, 2, 0.
        nextTipIndex = Strings.hungarianTips.Length - 1 == nextTipIndex ? 0 : nextTipIndex + 1;
        return nextTipText;
    }
}

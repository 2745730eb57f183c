/*
 * Runs the results panel's count-up. TextTween starts DOTween tweens that move five private float
 * fields from their current values to the run's totals. Update copies those fields into the labels
 * every frame as whole numbers. Reset zeroes the fields and labels for the next use. TextTween may
 * also swap the panel for a chest, and HideChest swaps it back.
 */
using UnityEngine;
using DG.Tweening;
public class EndPanelEffect : MonoBehaviour
{
    public static EndPanelEffect instace;
    public Transform hightScoretran;
    public UILabel distantlabel;
    public UILabel behavalabel;
    public UILabel goldlabel;
    public UILabel hightlabel;
    public UILabel scorelabel;
    public UISprite cubeSprite;
    public GameObject ChestObj;
    public Transform ShareButton;
    public Transform ResetButton;
    public Transform HomeButton;

    public UIWidget EndWidget;
    public SkeletonAnimation SkeletonAniCon;
    private float distantNum;
    private float behavaNum;
    private float goldNum;
    private float hightscoreNum;
    private float scoreNum;

    /// <summary>
    /// Sets the static instance and finds the three buttons by child path. The exit button is
    /// hidden, and the reset and home buttons are moved to x = -180 and x = 180 while keeping their
    /// y and z.
    /// </summary>
    private void Awake() {
        instace = this;
        ShareButton = this.transform.FindChild("DataCon/ButtonCon/ExitButton");
        ResetButton = this.transform.FindChild("DataCon/ButtonCon/ResetButton");
        HomeButton = this.transform.FindChild("DataCon/ButtonCon/HomeButton");
        ShareButton.gameObject.SetActive(false);
        ResetButton.localPosition = new Vector3(-180, ResetButton.localPosition.y, ResetButton.localPosition.z);
        HomeButton.localPosition = new Vector3(180, HomeButton.localPosition.y, HomeButton.localPosition.z);
    }
    
    public void Play() {
        hightScoretran.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each tween starts from the field's current value, so the counts start at 0 only after Reset.
    /// The five durations run from 1.5 s for the high score to 3.5 s for gold. The chest roll
    /// happens right away, not when the tweens end.
    /// </summary>
    public void TextTween(float distant,float behava,float gold,float hightscore,float score) {
        DOTween.To(()=>distantNum, x=>distantNum = x, distant, 2);
        DOTween.To(()=>behavaNum, x=>behavaNum = x, behava, 2.5f);
        DOTween.To(()=>goldNum, x=>goldNum = x, gold, 3.5f);
        DOTween.To(()=>hightscoreNum, x=>hightscoreNum = x, hightscore, 1.5f);
        DOTween.To(()=>scoreNum, x=>scoreNum = x, score, 3);
        RandomShowChest();
    }

    /// <summary>
    /// The fields must be zeroed because TextTween tweens from their current values. The cleared
    /// labels show "0" again on the next Update.
    /// </summary>
    public void Reset() {
        hightScoretran.gameObject.SetActive(false);

        distantNum = 0;
        behavaNum = 0;
        goldNum = 0;
        hightscoreNum = 0;
        scoreNum = 0;

        distantlabel.text = string.Empty;
        behavalabel.text = string.Empty;
        goldlabel.text = string.Empty;
        hightlabel.text = string.Empty;
        scorelabel.text = string.Empty;
    }

    /// <summary>
    /// Reads the tweened fields, not the arguments, and the int cast truncates, so 2.9 shows as 2.
    /// </summary>
    public void ShowText(float distant, float behava, float gold, float hightscore, float score) {
        distantlabel.text = ((int)distantNum).ToString();
        behavalabel.text = ((int)behavaNum).ToString();
        goldlabel.text = ((int)goldNum).ToString();
        hightlabel.text = ((int)hightscoreNum).ToString();
        scorelabel.text = ((int)scoreNum).ToString();
    }
    
    /// <summary>
    /// Range(0, 100) gives 0..99, and roll &lt;= 10 matches 11 values, about an 11% chance. The chest
    /// only appears when at least one cube is stored.
    /// </summary>
    public void RandomShowChest() {
        int roll = UnityEngine.Random.Range(0, 100);
        if (roll <= 10&& GameData.getCubeArray().Length > 0) {
            AudioManager.instance.PlayFxSound("BrokeJilu");
            EndWidget.alpha = 0;
            EndWidget.gameObject.SetActive(false);
            ChestObj.SetActive(true);
        }
    }

    /// <summary>
    /// Undoes RandomShowChest: resets the chest through initChest, restores the panel's alpha and
    /// visibility, and zeroes the controller's startTrialGamebol.
    /// </summary>
    public void HideChest() {
        ChestObj.GetComponent<Chest>().initChest();
        EndWidget.alpha = 1;
        EndWidget.gameObject.SetActive(true);
        GameController.instace.startTrialGamebol = 0;
        ChestObj.SetActive(false);
    }

    // Update is called once per frame
    private void Update() {
        ShowText(distantNum, behavaNum, goldNum, hightscoreNum, scoreNum);
    }
}

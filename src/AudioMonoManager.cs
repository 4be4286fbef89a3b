/*
 * Runs a looping music clip on this object's AudioSource, whose volume follows a slider every
 * frame, and wires the settings panel that holds the slider. The settings button, found by scene
 * path, shows the panel and four full-area close buttons and darkens the mask panel. The close
 * button hides them and clears the mask, while the four area buttons hide them without touching
 * the mask colour. The switch indicators are dimmed to show whether the slider sits at either end.
 */
using UnityEngine;
using UnityEngine.UI;
using HotFix_Project;

public class AudioMonoManager : MonoBehaviour {
    public AudioClip music;//音源参数
    public Slider slider;//调节音量的滑块
    AudioSource _source;//组件
    Button btn_setting;
    public Button btn_close;
    public GameObject obj;
    public Button btn_emptyClose;
    public Button btn_emptyCloseTwo;
    public Button btn_emptyCloseThree;
    public Button btn_emptyCloseFour;
    public Image switchDown;
    public Text switchUp;
    void Start() {
        // Looked up by hierarchy path, so Start throws a null reference if UIRoot has no
        // btn_setting child.
        btn_setting = GameObject.Find("UIRoot/btn_setting").GetComponent<Button>();
        _source = GetComponent<AudioSource>();//得到音乐组件
        _source.loop = true;//循环播放
        // This starting volume lasts only until the first Update, which replaces it with the
        // slider value.
        _source.volume = 0.8f;//调起始音量大小
        _source.clip = music;//把之前声明的音源拖到组件里
        _source.Play();//自动播放
        BtnListener();
    }

    void Update() {
        _source.volume = slider.value;//调节大小从0-1/播放组件的音量切换成滑块音量
        SwitchUpAndDown();
    }

    public void BtnListener() {

        btn_setting.onClick.AddListener(() => {
            // The cast with as yields null when the entry is not a UIMaskPanelCtrl, and the
            // null-conditional call then skips setting the mask to black.
            Debug.Log("000000000000000000000000000000000000000");
            (ManagerBase<CtrlManager>.instance.dict_ctrl[Enum_ui.UIMaskPanel] as UIMaskPanelCtrl)?.SetMaskColor(Color.black);
            obj.gameObject.SetActive(true);
            btn_emptyClose.gameObject.SetActive(true);
            btn_emptyCloseTwo.gameObject.SetActive(true);
            btn_emptyCloseThree.gameObject.SetActive(true);
            btn_emptyCloseFour.gameObject.SetActive(true);
        });
        btn_close.onClick.AddListener(() => {
            (ManagerBase<CtrlManager>.instance.dict_ctrl[Enum_ui.UIMaskPanel] as UIMaskPanelCtrl)?.SetMaskColor(Color.clear);
            obj.gameObject.SetActive(false);
            btn_emptyClose.gameObject.SetActive(false);
            btn_emptyCloseTwo.gameObject.SetActive(false);
            btn_emptyCloseThree.gameObject.SetActive(false);
            btn_emptyCloseFour.gameObject.SetActive(false);
        });
        btn_emptyClose.onClick.AddListener(() => {
            obj.gameObject.SetActive(false);
            btn_emptyClose.gameObject.SetActive(false);
            btn_emptyCloseTwo.gameObject.SetActive(false);
            btn_emptyCloseThree.gameObject.SetActive(false);
            btn_emptyCloseFour.gameObject.SetActive(false);
        });
        btn_emptyCloseTwo.onClick.AddListener(() => {
            obj.gameObject.SetActive(false);
            btn_emptyClose.gameObject.SetActive(false);
            btn_emptyCloseTwo.gameObject.SetActive(false);
            btn_emptyCloseThree.gameObject.SetActive(false);
            btn_emptyCloseFour.gameObject.SetActive(false);
        });
        btn_emptyCloseThree.onClick.AddListener(() => {
            obj.gameObject.SetActive(false);
            btn_emptyClose.gameObject.SetActive(false);
            btn_emptyCloseTwo.gameObject.SetActive(false);
            btn_emptyCloseThree.gameObject.SetActive(false);
            btn_emptyCloseFour.gameObject.SetActive(false);
        });
        btn_emptyCloseFour.onClick.AddListener(() => {
            obj.gameObject.SetActive(false);
            btn_emptyClose.gameObject.SetActive(false);
            btn_emptyCloseTwo.gameObject.SetActive(false);
            btn_emptyCloseThree.gameObject.SetActive(false);
            btn_emptyCloseFour.gameObject.SetActive(false);
        });
    }

    public void SwitchUpAndDown() {
        Text upText = switchUp.transform.GetComponent<Text>();
        Image downImage = switchDown.transform.GetComponent<Image>();
        // The comparisons are exact, so only a slider at its ends changes the colours and values
        // in between keep the last ones; moving from 1 to 0.5 leaves the text fully opaque and the
        // image at half alpha.
        if (slider.value == 1) {
            upText.color = new Color(1f, 1f, 1f, 1f);
            downImage.color = new Color(1f, 1f, 1f, 0.5f);
        } else if (slider.value == 0) {
            downImage.color = new Color(1f, 1f, 1f, 1f);
            upText.color = new Color(1f, 1f, 1f, 0.5f);
        }
    }
}

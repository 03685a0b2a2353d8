/*
 * Moves an on-screen pointer (targetHand) using axis values read from UICommunicator, and clicks
 * the UI element under it. While keyboard mode is on, each frame casts a ray forward from the
 * pointer onto the UI layer, scale-tweens the pointer when something is hit, and invokes that
 * object's UIGameEvent click on keypad Enter or the communicator's isEnter flag. A separate play
 * mode maps number and arrow keys to SceneWin events. Start must run first, because SetUseKBD and
 * the movement code rely on the targetHand it finds.
 */
using System.Collections;
using UnityEngine;

public class KBDController : Singleton<KBDController> {

    /// <summary>
    /// 目标手
    /// </summary>
    Transform targetHand;
    /// <summary>
    /// 是否使用键盘
    /// </summary>
    bool isUseKBD;
    /// <summary>
    /// When true, Update forwards number and arrow keys to SceneWin through GameController.
    /// </summary>
    public bool isOnPlay;
    /// <summary>
    /// 水平轴
    /// </summary>
    float Horizontal;
    /// <summary>
    /// 垂直轴
    /// </summary>
    float Vertical;
    /// <summary>
    /// Camera of the scene's UICamera, used to turn the pointer's world position into screen pixels
    /// for the edge check.
    /// </summary>
    Camera uiUICamera;
    Vector3 targetHandPos;
    TweenScale targetHandAT;
    UIGameEvent uiGameEvent;
    /// <summary>
    /// button and uiGameEvent are rebuilt on every ActivateButton call and read by
    /// ClickOnTheSimulation.
    /// </summary>
    GameObject button;
    /// <summary>
    /// May still be null in Start; GameController fetches it again until it exists.
    /// </summary>
    SceneWin sceneWin;

	// Use this for initialization
	void Start () {
        Debug.Log(Application.persistentDataPath);
        sceneWin = Client.m_GetInstance().m_SceneWin;
        targetHand = transform.Find("targetHand");
        targetHandAT = targetHand.GetComponent<TweenScale>();
        targetHandAT.enabled = false;
        targetHand.gameObject.SetActive(false);
        uiUICamera = GameObject.FindObjectOfType<UICamera>().GetComponent<Camera>();
        // Turns keyboard mode on, which also makes the pointer visible.
        SetUseKBD(true);
	}
	
	// Update is called once per frame
	void Update () {
        if (isUseKBD) {
            TargetHandMove();
            ActivateButton();
        }
        if (isOnPlay) {
            GameController();
        }
    }

    void TargetHandMove() {
        Horizontal = Singleton<UICommunicator>.Instance.Horizontal;
        Vertical = Singleton<UICommunicator>.Instance.Vertical;
        targetHandPos = uiUICamera.WorldToScreenPoint(targetHand.position);
        // If the next step would cross any screen edge, the pointer jumps to within one local unit
        // of its parent's origin instead of moving. The offset points away from the crossed edge,
        // so stepping past the left edge gives localPosition (1,0,0).
        if (Horizontal != 0 || Vertical != 0) {
            if (targetHandPos.x + Horizontal * Time.deltaTime < 0 || targetHandPos.x + Horizontal * Time.deltaTime > Screen.width ||
                targetHandPos.y + Vertical * Time.deltaTime < 0 || targetHandPos.y + Vertical * Time.deltaTime > Screen.height) {
                Vector3 ss = Vector3.zero;
                if (targetHandPos.x + Horizontal * Time.deltaTime < 0) {
                    ss = new Vector3(ss.x + 1, ss.y, ss.z);
                }
                if (targetHandPos.x + Horizontal * Time.deltaTime > Screen.width) {
                    ss = new Vector3(ss.x - 1, ss.y, ss.z);
                }
                if (targetHandPos.y + Vertical * Time.deltaTime < 0) {
                    ss = new Vector3(ss.x, ss.y + 1, ss.z);
                }
                if (targetHandPos.y + Vertical * Time.deltaTime > Screen.height) {
                    ss = new Vector3(ss.x, ss.y - 1, ss.z);
                }
                targetHand.localPosition = ss;
            } else {
                // Translate defaults to the pointer's own space.
                targetHand.Translate(Horizontal * Time.deltaTime, 0, 0);
                targetHand.Translate(0, Vertical * Time.deltaTime, 0);
            }
        }
    }

    void ActivateButton() {
        // The ray points along world +Z and is limited to the UI layer, so it finds the nearest UI
        // collider behind the pointer.
        Ray ray1 = new Ray(targetHand.position, Vector3.forward);
        RaycastHit hit1;
        bool isCollider1 = Physics.Raycast(ray1, out hit1, int.MaxValue, 1 << LayerMask.NameToLayer("UI"));
        string theColliderName = string.Empty;
        if (isCollider1) {
            theColliderName = hit1.collider.transform.name;
        }

        // Cleared first so that an Enter press on an empty frame cannot click the previous target.
        uiGameEvent = null;
        button = null;
        if (isCollider1 && ("Bg".Equals(theColliderName) || "bg".Equals(theColliderName) || "BG".Equals(theColliderName))) {
            // A background without a UIGameEvent is pushed 0.1 along z, so on later frames it
            // fails this z == 0 test.
            if (hit1.collider.gameObject.transform.localPosition.z == 0) {
                button = hit1.collider.gameObject;
                if (button.GetComponent<UIGameEvent>() != null) {
                    targetHandAT.enabled = true;
                    button = hit1.collider.gameObject;
                    uiGameEvent = button.GetComponent<UIGameEvent>();
                    if (Input.GetKeyDown(KeyCode.KeypadEnter) || Singleton<UICommunicator>.Instance.isEnter) {
                        this.ClickOnTheSimulation();
                        Singleton<UICommunicator>.Instance.isEnter = false;
                    }
                    // Returning here skips the second Enter check below, so one press clicks once.
                    return;
                } else {
                    button.transform.localPosition = new Vector3(button.transform.localPosition.x, button.transform.localPosition.y, button.transform.localPosition.z + 0.1f);
                    return;
                }
            }
        }

        // Any other hit becomes the target even without a UIGameEvent, in which case
        // ClickOnTheSimulation does nothing.
        if (isCollider1 && !("Bg".Equals(theColliderName) || "bg".Equals(theColliderName) || "BG".Equals(theColliderName))) {
            targetHandAT.enabled = true;
            button = hit1.collider.gameObject;
            uiGameEvent = button.GetComponent<UIGameEvent>();
        } else {
            targetHandAT.enabled = false;
        }
        
        // isEnter is cleared even when nothing is targeted, so a pending press is consumed.
        if (Input.GetKeyDown(KeyCode.KeypadEnter) || Singleton<UICommunicator>.Instance.isEnter) {
            this.ClickOnTheSimulation();
            Singleton<UICommunicator>.Instance.isEnter = false;
        }
    }

    void GameController() {
        // Skips this frame until the scene window exists.
        if (sceneWin == null) {
            sceneWin = Client.m_GetInstance().m_SceneWin;
            return;
        }
        if (Input.GetKeyDown(KeyCode.Alpha1)) {
            sceneWin.m_Missle_Event(null, 0);
            Debug.Log("加速加速");
        }
        if (Input.GetKeyDown(KeyCode.Alpha2)) {
            sceneWin.m_Nitrogen_Event(null, 0);
            Debug.Log("发射炸弹");
        }
        if (Input.GetKeyDown(KeyCode.Alpha3)) {
            sceneWin.m_SceneWind_InterruptBt_Event(null, 0);
        }
        // Press sends true and release sends false, so holding an arrow keeps steering until the
        // key is let go.
        if (Input.GetKeyDown(KeyCode.LeftArrow)) {
            sceneWin.m_Left_Event(null, true, 0);
        }
        if (Input.GetKeyDown(KeyCode.RightArrow)) {
            sceneWin.m_Right_Event(null, true, 0);
        }
        if (Input.GetKeyUp(KeyCode.LeftArrow)) {
            sceneWin.m_Left_Event(null, false, 0);
        }
        if (Input.GetKeyUp(KeyCode.RightArrow)) {
            sceneWin.m_Right_Event(null, false, 0);
        }
    }

    /// <summary>
    /// Exceptions from the handler are logged and swallowed so Update keeps running; InitFinger is
    /// started only after a handler actually ran.
    /// </summary>
    void ClickOnTheSimulation() {
        if (uiGameEvent != null) {
            try {
                if (uiGameEvent.onClick != null && button != null) {
                    Debug.Log(uiGameEvent.onClick.Method.Name);
                    uiGameEvent.onClick(button, uiGameEvent.m_nIndex);
                    StartCoroutine("InitFinger");
                }
            } catch (System.Exception e) {
                Debug.LogError(e.ToString());
            }
        }
    }

    IEnumerator InitFinger() {
        yield return new WaitForSeconds(0.1f);
        Singleton<UIFingerController>.Instance.CallWhenButtonOnClick();
    }

    /// <summary>
    /// 设置是否使用键盘
    /// </summary>
    /// <param name="isUse"></param>
    public void SetUseKBD(bool isUse) {
        isUseKBD = isUse;
        targetHand.gameObject.SetActive(isUse);
    }

    /// <summary>
    /// 设置targetHand 是否显示
    /// </summary>
    /// <param name="isShow"></param>
    public void isShowHand(bool isShow) {
        targetHand.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 是否使用游戏中的填控制
    /// </summary>
    /// <param name="isPlaying"></param>
    public void isPlaying(bool isPlaying) {
        // true hides the pointer and enables game keys; false does the reverse.
        SetUseKBD(!isPlaying);
        isOnPlay = isPlaying;
    }

    /// <summary>
    /// 键盘开关
    /// </summary>
    /// <param name="isPlaying"></param>
    public void KBDSwitch(bool isPlaying) {
        // Both flags get the same value: false turns on the pointer and the game keys together,
        // and true turns both off.
        SetUseKBD(!isPlaying);
        isOnPlay = !isPlaying;
    }
}

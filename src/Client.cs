/*
 * Central MonoBehaviour singleton for the game. Awake sets app-wide run settings. Start finds the
 * cameras, light and UI roots, builds the static template managers and player data, and loads the
 * permanent panels plus the main window. Screens are swapped in pairs: a window prefab is
 * instantiated under the UI anchor and a script of matching name is added to that anchor, after
 * the previous pair is removed. Each frame it watches for a double Escape press and counts frames
 * for an FPS figure; other classes reach it through m_GetInstance and read its managers and
 * windows as shared state.
 */
using UnityEngine;
using System.Collections;
using System;

//client
public class Client : MonoBehaviour
{
	/// <summary>
	/// Cached by m_GetInstance and found with FindObjectOfType on first use.
	/// </summary>
	private static Client m_Instance = null;

    public RunSdk m_RunSdk = null;

	public Camera m_Camera = null;						// 摄像机

    public Camera m_UiCamera = null;                    // Ui摄像机
    public GameObject m_UiAnchor = null;                // Ui支脚
    /// <summary>
    /// UI units per screen pixel, set in Start from the UIRoot's active height.
    /// </summary>
    public float       m_nRatio = 0;

	public Camera m_SceneCamera = null;					// Scene摄像机
	public System.Random m_Random = null;				// 随机数
	public GameObject m_SceneRoot = null;
	public GameObject m_MapObj = null;						// 地图对象
    public Light m_DirectionalLight = null;            // 平行光
	public float m_nLeft = 0;							// 视角
	public float m_nTop = 0;


    /// <summary>
    /// Seconds since the first Escape press of the current pair.
    /// </summary>
    public float m_nEscape = 0;                         // Escape
    public int   m_nEscapeCount = 0;                    // Escape次数


    /**
     * 窗口list
     */
    public GameObject m_CurrentWindow = null;                   // 当前窗口
    /// <summary>
    /// Name of the script added with the current main window; the next Show*Window call removes it.
    /// </summary>
    public string m_strCurrentScriptName = String.Empty;       // 当前窗口脚本名

    public MainWin m_MainWin = null;                            // 主窗口 脚本
    public SceneWin m_SceneWin = null;                          // 场景窗口 脚本
    public PromptWin m_PromptWin = null;                        // 提示窗口 脚本
    public UIPublicWin m_PublicWin = null;                      // 公共窗口 脚本

    public UiMapWin m_MapWin = null;                            // 地图窗口 脚本
    public MotoChangeWin m_MotoChangeWin = null;                // 机车窗口 脚本
    public UiBuyItemWin m_BuyItemWin = null;                    // 杂项窗口 脚本

    public GameObject m_LoadWin = null;                         // 加载窗口
    public UIProperty m_PropertyWin = null;                     // 属性窗口 脚本
    public UIWeapon m_WeaponWin = null;                         // 武器窗口 脚本
    public UiDialog m_DialogWin = null;                         // 对话窗口
    public UITutorial m_Tutorial = null;                        // 教程窗口
    public UIRevive m_ReviveWin = null;                         // 复活窗口
    /**
     * 静态配置
     */
    public RoadTemplateManager m_RoadTemplateManager = null;           // 道路静态数据
    public ItemTemplateManager m_ItemManager = null;                   // 卡车静态数据
    public MotoTemplateManager m_MotoTemplateManager = null;           // 摩托静态数据
    public GiftTemplateManager m_GiftEemplateManger = null;            // 礼品静态数据

    public int m_nGoldCount = 0;                        // 金币数量
    public int m_nNitrogenCount = 0;                    // 氮气控制
    public int m_nCurrentMapIndex = 0;                  // 当前地图索引

    public PlayerBase m_nPlayerBase = null;              // 玩家数据

    private float m_fLastTime = 0;                      // 上次统计帧率时间
    public int m_nFPS = 0;                              // 帧率
    public int m_nCount = 0;                            // 帧计数

    /// <summary>
    /// Only seeds m_Random; m_GetInstance looks the instance up from the scene.
    /// </summary>
    private Client()
    {
        m_Random = new System.Random();
    }

    public static Client m_GetInstance()
    {
        // Unity's bool conversion treats a destroyed Client as missing, so it is looked up again.
        if (!m_Instance)
        {
            m_Instance = FindObjectOfType(typeof(Client)) as Client;
            if (!m_Instance)
            {
                // On failure it logs the error and returns null.
                Debug.LogError("Main单例失败");
            }
        }

        return m_Instance;
    }

    public void Awake()
    {
        Application.runInBackground = true;                          //允许后台运行

        Screen.sleepTimeout = SleepTimeout.NeverSleep;              //设置系统不休眠

        Application.targetFrameRate = 30;                            //默认帧为30帧
                                                                     
        // Found here in Awake because Start reads it to locate the directional light.
        m_SceneRoot = GameObject.Find("Scene Root");

       Debug.LogError(Application.persistentDataPath);

    }

    void Start()
	{
        m_Camera = GameObject.Find ("Main Camera").GetComponent<Camera>();

        // Hides the camera's parent object, not just the camera.
        m_Camera.transform.parent.gameObject.SetActive(false);                                      // ...隐藏3D摄像机

        

        m_DirectionalLight = m_SceneRoot.transform.Find("Directional light").GetComponent<Light>(); // 单例获取平行光

        GameObject uiRoot = GameObject.Find("UI Root");
        UIRoot root = uiRoot.GetComponent<UIRoot>();                                                // 单例获取UiRoot
        // Example: an active height of 640 on a 720×1280 screen gives a ratio of 0.5, m_nLeft of
        // −180 and m_nTop of (640 − 281.6) × 0.5 = 179.2.
        m_nRatio = (float)root.activeHeight / Screen.height;
        m_nLeft = -Screen.width * 0.5f * m_nRatio;
        m_nTop = (Screen.height * 0.5f - Screen.height * 0.22f) * m_nRatio;

        m_UiAnchor = GameObject.Find("Anchor");                                                     // 单例获取UiAnchor
        m_UiCamera = GameObject.Find("Camera").GetComponent<Camera>();                              // ...获取Ui摄像机


        // The template managers are built before any window loads; cars later read m_ItemManager
        // through this singleton.
        m_RoadTemplateManager = new RoadTemplateManager();
        m_RoadTemplateManager.m_Create();

        m_ItemManager = new ItemTemplateManager();
        m_ItemManager.m_Create();

        m_MotoTemplateManager = new MotoTemplateManager();
        m_MotoTemplateManager.m_Create();

        m_GiftEemplateManger = new GiftTemplateManager();
        m_GiftEemplateManger.m_Create();

        m_nPlayerBase = new PlayerBase();
        m_nPlayerBase.Init();

        // m_LoadWin must exist before SetLoadingWindow, which reads it; passing 0 hides it.
        m_LoadWin = m_LoadWindow("LoadPanel");                       // 加载窗口
        SetLoadingWindow(0);                                         // 加载窗口

        // These panels are loaded with m_LoadWindow directly, so m_ShowWindow never replaces them.
        // Their scripts go on the anchor through m_AddOtherScript, which leaves
        // m_strCurrentScriptName unchanged.
        m_LoadWindow("UIPublicPanel");                               // 公共窗口
        m_LoadWindow("DialogPanel");                                 // 对话窗口
        m_AddOtherScript("UIPublicWin");
        m_AddOtherScript("UiDialog");

        m_LoadWindow("PromptWin");                                   // 提示窗口
        m_AddOtherScript("PromptWin");

        // The main panel goes through m_ShowWindow and m_AddScript so the first screen switch can
        // remove both.
        m_ShowWindow("MainPanel");                                   // 主窗口
        m_AddScript("MainWin");
        m_Tutorial = m_LoadWindow("TutorialPanel").GetComponent<UITutorial>();

        m_ReviveWin = m_LoadWindow("RevivePanel").GetComponent<UIRevive>();

        var gold = m_LoadWindow("GoldGiftPanel");
        // Moved 1000 units back on the local z axis before the panel is told to hide itself.
        gold.transform.localPosition = Vector3.back * 1000;
        UIGoldGiftPanel.Instance.Show(false);
    }

	void Update()
	{
        // Each press counts, and the timer runs from the first press. A second press within 1.5 s
        // asks the SDK to exit, and the exit window is shown if ExitGame returns 0. Otherwise,
        // after 1.5 s, the count and timer reset.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ++m_nEscapeCount;
        }
        if (m_nEscapeCount > 0)
        {
            m_nEscape += Time.deltaTime;
            if (m_nEscape < 1.5f)
            {
                if (m_nEscapeCount >= 2)
                {
                    if (m_RunSdk.ExitGame() == 0)
                        m_PublicWin.m_ShowExitWin();
                    m_nEscapeCount = 0;
                    m_nEscape = 0;
                }
            }
            else
            {
                m_nEscapeCount = 0;
                m_nEscape = 0;
            }
        }
        m_nCount++;

        // Stores the frames counted over each real-time second; 30 frames in one second gives
        // m_nFPS 30.
        if (Time.realtimeSinceStartup - m_fLastTime >= 1.0f)
        {
            m_fLastTime = Time.realtimeSinceStartup;
            m_nFPS = m_nCount;
            m_nCount = 0;
        }
    }

    void OnApplicationQuit()
    {
    }

	//add new script
	public void m_AddScript(string strName)
	{
		m_strCurrentScriptName = strName;
		m_UiAnchor.AddComponent(strName);
	}

	public void m_AddOtherScript(string strName)
	{
		m_UiAnchor.AddComponent(strName);
	}

	//remove script
	public void m_RemoveScript(string strName)
	{
		// Skips the empty name held before any script has been recorded.
		if(strName != String.Empty)
			GameObject.Destroy(m_UiAnchor.GetComponent(strName));
	}
	
	//load window
	public GameObject m_LoadWindow( string name )
	{
		// Prefabs come from Resources/Windows. The instance is renamed to the bare name so
		// m_UnloadWindow can find it with GameObject.Find, and its local position and scale are
		// reset under the anchor.
		GameObject temp = Resources.Load("Windows/" + name) as GameObject;
		GameObject window = GameObject.Instantiate(temp) as GameObject;
		window.name = name;
		
		window.transform.parent = m_UiAnchor.transform;
		window.transform.localPosition = new Vector3(0, 0, 0);
		window.transform.localScale = new Vector3(1, 1, 1);

        return window;
	}

	//unload window
	public void m_UnloadWindow( string name )
	{
		// GameObject.Find returns only active objects, so a hidden window is not removed here.
		GameObject win = GameObject.Find(name);
		if(win != null)
		{
            NGUITools.Destroy(win);
		}

		win = null;
	}

	//show window
	public void m_ShowWindow( string name )
	{
		// Only one window is tracked as current; it is hidden and then destroyed before the new
		// one is loaded.
		if(m_CurrentWindow != null)
		{
            m_CurrentWindow.SetActive(false);
            NGUITools.Destroy(m_CurrentWindow);
		}
		m_CurrentWindow = m_LoadWindow(name);
	}
    /**
     * 界面切换函数
     */
    public void ShowMainWindow()
    {
        // Every Show*Window method follows this order: remove the old script, swap the window,
        // then add the new window's script.
        m_RemoveScript(m_strCurrentScriptName);
        m_ShowWindow("MainPanel");
        m_AddScript("MainWin");
    }
    /** show map window */
    public void ShowMapWindow()
    {
        m_RemoveScript(m_strCurrentScriptName);
        m_ShowWindow("MapPanel");
        m_AddScript("UiMapWin");
    }
    /** show moto change window*/
    public void ShowMotoChangerWindow()
    {
        m_RemoveScript(m_strCurrentScriptName);
        m_ShowWindow("MotoChangePanel");
        m_AddScript("MotoChangeWin");
    }
    /** show buy window*/
    public void ShowBuyItemWindow()
    {
        m_RemoveScript(m_strCurrentScriptName);
        m_ShowWindow("BuyItemPanel");
        m_AddScript("UiBuyItemWin");
    }
    /** scene win*/
    public void ShowBattleWindow()
    {
        m_RemoveScript(m_strCurrentScriptName);
        m_ShowWindow("SceneWin");
        m_AddScript("SceneWin");
    }
    /** show property win*/
    public void ShowPorpertyWindow()
    {
        m_RemoveScript(m_strCurrentScriptName);
        m_ShowWindow("PropertyPanel");
        m_AddScript("UIProperty");
    }
    /** weapon win*/
    public void ShowWeaponWindow()
    {
        m_RemoveScript(m_strCurrentScriptName);
        m_ShowWindow("WeaponPanel");
        m_AddScript("UIWeapon");
        // The weapon screen also asks the SDK manager to play ad type 0.
        Singleton<SDKManager>.Instance.PlayAds(0);
    }
    /// <summary>
    /// A show value of 0 hides the loader, 1 shows it without Panel1, and 2 shows it with Panel1;
    /// the panel's labels are filled in every case.
    /// </summary>
    public void SetLoadingWindow(int show, string name = "", int mode = 0)
    {
        m_LoadWin.SetActive(show != 0);
        
        GameObject panel = m_LoadWin.transform.Find("Panel1").gameObject;
        panel.SetActive(show == 2);

        UILabel labelName = panel.transform.Find("name").GetComponent<UILabel>();
        labelName.text = name;

        /**** 提示显示*/
        string tip = string.Empty;
        // The int overload of Range excludes its upper bound, so rand is 1 to 99: 30 values give
        // the first tip, 30 the second and 39 the third.
        int rand = UnityEngine.Random.Range(1, 100);
        if(rand >= 70)
        {
            tip = "注意：刷机、恢复出厂设置或卸载游戏将导致游戏数据被清除，请及时备份。";
        }
        else if(rand >= 40 && rand < 70)
        {
            tip = "注意：关卡中拾取到的导弹只能在本关卡中使用。";
        }
        else
        {
            tip = "注意：装备武器和道具可以更轻松地赢得比赛。";
        }
        UILabel labelTip = panel.transform.Find("Tips").GetComponent<UILabel>();
        labelTip.text = tip;
        
        /**** 游戏类型显示*/
        string modeStr = string.Empty;
        string modeContent = string.Empty;
        // Modes 1 to 3 show targetTxt and mode 4 hides it; any other mode leaves it as it was and
        // blanks the mode and content labels.
        if(mode == 1)
        {
            modeStr = "经典竞速";
            modeContent = "以最快速度甩开对手到达终点！";
            Transform _tmpTs = panel.transform.Find("targetTxt");
            _tmpTs.gameObject.SetActive(true);
        }
        else if(mode == 2)
        {
            modeStr = "生存模式";
            modeContent = "比赛结束前击败足够多的对手！";
            Transform _tmpTs = panel.transform.Find("targetTxt");
            _tmpTs.gameObject.SetActive(true);
        }
        else if (mode == 3)
        {
            modeStr = "障碍模式";
            modeContent = "以最短的时间躲避赛道上的所有障碍到达终点！";
            Transform _tmpTs = panel.transform.Find("targetTxt");
            _tmpTs.gameObject.SetActive(true);
        }
        else if (mode == 4)
        {
            modeStr = "新手教程";
            modeContent = "";
            Transform _tmpTs = panel.transform.Find("targetTxt");
            _tmpTs.gameObject.SetActive(false);
        }
        UILabel labelMode = panel.transform.Find("mode").GetComponent<UILabel>();
        labelMode.text = modeStr;

        UILabel labelContent = panel.transform.Find("content").GetComponent<UILabel>();
        labelContent.text = modeContent;

        if(show != 0)
        {
            // A bottom banner ad is requested each time the loader is shown.
            Singleton<SDKManager>.Instance.PlayAds(SDKManager.AdsType.Banner, SDKManager.BannerType.Bottom, null, 0.2f);
        }
    }

    /// <summary>
    /// Shakes the UI anchor's local position by up to 20 units on y for 0.3 s through iTween.
    /// </summary>
    public void ScreenVibration() {
        Hashtable iTweenArgs = new System.Collections.Hashtable();
        Vector3 mAmount = new Vector3(0f, 20, 0f);
        iTweenArgs.Add("amount", mAmount);
        iTweenArgs.Add("easeType", iTween.EaseType.easeInOutQuad);
        iTweenArgs.Add("time", 0.3f);
        iTweenArgs.Add("islocal", true);
        iTween.ShakePosition(m_UiAnchor, iTweenArgs);
    }
}

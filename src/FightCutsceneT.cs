/*
 * Shows a full-screen plane under the GUI camera whose material displays a render texture sized to
 * the main camera, then plays a cutscene that slides a left and a right plane apart with iTween.
 * StartCutscene turns fog off and starts both moves, and the plane is hidden once both have
 * finished. Update counts m_renderFrame down and, on reaching zero, clears the main camera's
 * target texture and invokes m_doneEvent.
 */
using UnityEngine;

public class FightCutsceneT : MonoBehaviour {
    RenderTexture m_renderTexture;
    public Material CutsceneMaterial;

    public Transform PlaneObject;
    public Transform PlaneObjectLeft;
    public Transform PlaneObjectRight;
    iTween.EventDelegate m_doneEvent;

    bool m_rendered = false;
    int m_renderFrame = -1;

    void Awake() {
        if (Globals.Instance.MGUIManager != null) {
            transform.parent = Globals.Instance.MGUIManager.MGUICamera.transform;
            GUIMainTank mt = Globals.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
            // Puts this object 10 units lower on z than the GUIMainTank window, under the GUI
            // camera.
            transform.localPosition = new Vector3(0,0,mt.transform.localPosition.z - 10);
            // Integer math scales to the screen: 800x480 gives 268 by 240, and 1024x768 gives
            // 274432/800 = 343 by 384.
            PlaneObject.transform.localScale = new Vector3(Screen.width * 268 / 800,1,Screen.height * 240 / 480);

        }
        // Falls back from ARGB4444 to ARGB32 to Default, each only when the previous format is
        // unsupported.
        RenderTextureFormat format = RenderTextureFormat.ARGB4444;
        if (!SystemInfo.SupportsRenderTextureFormat(format)){
            format = RenderTextureFormat.ARGB32;
        }
        if (!SystemInfo.SupportsRenderTextureFormat(format)) {
            format = RenderTextureFormat.Default;
        }

        Camera camera = Camera.main;
        float renderscale = 1f;

        //iOS中不支持屏幕平滑，但需要保留渲染精度
        m_renderTexture = new RenderTexture (Mathf.FloorToInt (camera.pixelWidth * renderscale), 
                                                 Mathf.FloorToInt (camera.pixelHeight * renderscale), 32, format);
        m_renderTexture.hideFlags = HideFlags.DontSave; //隐藏标志
        m_renderTexture.filterMode = FilterMode.Point; //过滤模式
       
      
        //设置关卡开始时的遮罩层图片
        CutsceneMaterial.mainTexture = m_renderTexture;
        
     
        
        PlaneObject.gameObject.SetActiveRecursively(false);
    }

    void OnEnable() {
        
    }

    void OnDestroy() {
        if (m_renderTexture != null) {
            // Release frees the GPU memory before Destroy removes the object, and nulling stops a
            // second release.
            m_renderTexture.Release();
            Destroy(m_renderTexture);
            m_renderTexture = null;
        }
    }

    public void StartRender(iTween.EventDelegate renderDoneDelegate) {
        renderDoneDelegate();
    }

    public void StartCutscene(iTween.EventDelegate playDoneDelegate) {
        if (!m_rendered) {
            // StartRender runs its callback at once, so fog is turned off before the tweens start.
            StartRender(delegate() {
                RenderSettings.fog = false;
                StartCutsceneImpl(playDoneDelegate);
            });
        } else {
            StartCutsceneImpl(playDoneDelegate);
            RenderSettings.fog = false;
        }
    }

    void StartCutsceneImpl(iTween.EventDelegate playDoneDelegate) {
        // Shared by both completion callbacks: whichever move finishes first sets it, and the
        // second one then hides the plane, in either order.
        bool t_bothRunOK = false;

        iTween.MoveTo(PlaneObjectLeft.gameObject,
                      iTween.Hash("position", new Vector3(2, 0, 0), "time", 3, "isLocal", true, "delay", 0.5f),
                      null,
                      delegate() {
            if (t_bothRunOK) {
                PlaneObject.gameObject.SetActiveRecursively(false);
            }
            t_bothRunOK = true;
        }
        );

        iTween.MoveTo(PlaneObjectRight.gameObject,
                      iTween.Hash("position", new Vector3(-2, 0, 0), "time", 3, "isLocal", true, "delay", 0.5f),
                      null,
                      delegate() {
            if (t_bothRunOK) {
                PlaneObject.gameObject.SetActiveRecursively(false);
            }
            t_bothRunOK = true;
        }
        );
        // Runs straight away, not when the 3-second moves (after a 0.5 s delay) end.
        playDoneDelegate();
        m_rendered = false;
    }
        void Update() {
        // -1 means idle; a positive count drops by one per frame, so 2 fires on the second Update.
        if (m_renderFrame > 0) {
            --m_renderFrame;
            if (m_renderFrame == 0) {
                m_renderFrame = -1;
                Camera.main.targetTexture = null;
                if (m_doneEvent != null) {
                    m_doneEvent();
                }
            }
        }
    }
}

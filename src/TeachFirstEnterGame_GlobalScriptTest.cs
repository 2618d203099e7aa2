/*
 * Fills the Globals singleton with manager components taken from this same GameObject the first
 * time such an object wakes. Any later copy destroys itself and hides the loading window. Only
 * MDataTableManager is checked, so every other manager field is assigned together with it.
 */
using UnityEngine;
using System.Security.Cryptography;

public class TeachFirstEnterGame_GlobalScriptTest : MonoBehaviour
{
    void Awake()
    {
        // GetComponent gives null for any manager not attached here, so that Globals field is left
        // null.
        if (Singleton<Globals>.Instance.MDataTableManager == null)
        {
            Singleton<Globals>.Instance.MDataTableManager = gameObject.GetComponent(typeof(DataTableManager)) as DataTableManager;
            Singleton<Globals>.Instance.M3DItemManager = gameObject.GetComponent(typeof(EZ3DItemManager)) as EZ3DItemManager;
            Singleton<Globals>.Instance.MGUIManager = gameObject.GetComponent(typeof(GUIManager)) as GUIManager;
            Singleton<Globals>.Instance.MFingerEvent = gameObject.GetComponent(typeof(FingerEvent)) as FingerEvent;
            Singleton<Globals>.Instance.MEffectManager = gameObject.GetComponent(typeof(EffectManager)) as EffectManager;
            Singleton<Globals>.Instance.MPlayerManager = gameObject.GetComponent(typeof(PlayerManager)) as PlayerManager;
            Singleton<Globals>.Instance.MCamTrackController = gameObject.GetComponent(typeof(CameraTrackController)) as CameraTrackController;
            Singleton<Globals>.Instance.MGameDataManager = gameObject.GetComponent(typeof(GameDataManager)) as GameDataManager;
            Singleton<Globals>.Instance.MSkillManager = gameObject.GetComponent(typeof(SkillManager)) as SkillManager;
            Singleton<Globals>.Instance.MGUILayoutManager = gameObject.GetComponent(typeof(GUILayoutManager)) as GUILayoutManager;
            Singleton<Globals>.Instance.MAffectorManager = gameObject.GetComponent<AffectorManager>();
            Singleton<Globals>.Instance.MSoundManager = gameObject.GetComponent<SoundManager>();
            Singleton<Globals>.Instance.MResourceManager = gameObject.GetComponent<ResourceMgr>();

            // Detaching UICamera makes it a root object, so it stops following this transform and
            // survives this object's destruction.
            transform.FindChild("UICamera").transform.parent = null;
        }
        else
        {
            Destroy(gameObject);
            // This GUI manager belongs to the first registered object, not this duplicate; Destroy
            // only runs at frame end.
            GUILoading guiLoading = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILoading>();
            if (guiLoading != null)
                guiLoading.SetVisible(false);
        }
    }

    void Update()
    {
    }

}

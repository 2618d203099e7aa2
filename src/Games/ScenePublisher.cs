/*
 * Raises scene-loading events through EventManager under the publisher name "Scene". Events go out
 * in the order prepare-load, loading and loaded, each carrying the level name, and the last two
 * also carry a float progress value.
 */
using UnityEngine;


namespace Games
{
    /// <summary>
    ///     场景事件发布者
    /// </summary>
    public class ScenePublisher : EventManager.Publisher
    {
        //名称
        public static string NAME = "Scene";
        //事件[开始载入]
        public static string EVENT_PREPARE_LOAD = "PrepareLoad";
        //事件[载入中][包括出场动画]
        public static string EVENT_LOADING = "Loading";
        //事件[载入完毕]
        public static string EVENT_LOADED = "Loaded";


        /// <summary>
        ///     名称
        /// </summary>
        public override string Name
        {
            // Returns the static NAME, so reassigning that field changes the name of every
            // instance.
            get { return NAME; }
        }

        /// <summary>
        ///     通知场景开始载入【场景名字】
        /// </summary>
        public void NotifyScenePrepareLoad(string levelName)
        {
            this.Notify(EVENT_PREPARE_LOAD, levelName);
        }

        /// <summary>
        ///     通知场景载入中【场景名字，载入进度】
        /// </summary>
        public void NotifySceneLoading(string levelName, float progress)
        {
            // Arguments go out in the order level name, then progress, and handlers read them by
            // position.
            this.Notify(EVENT_LOADING, levelName, progress);
        }

        /// <summary>
        ///     通知场景载入完毕【场景名字，载入进度】
        /// </summary>
        public void NotifySceneLoaded(string levelName, float progress)
        {
            this.Notify(EVENT_LOADED, levelName, progress);
        }
    }
}

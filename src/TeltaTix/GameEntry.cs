/*
 * Gives the rest of the game static shortcuts to framework and game components. Start fills every
 * property by asking the framework's GameEntry for each type: first the built-in framework
 * components, then the project's own ones. Until that Start has run each property is null, so code
 * that reads, say, GameEntry.UI from any Awake, or from a Start that runs before this one, gets
 * nothing. The setters are private, so only the two Init methods assign them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TeltaTix
{
    public class GameEntry : MonoBehaviour
    {
        /// <summary>
        /// The properties are qualified with UnityGameFramework.Runtime because this class shares
        /// the GameEntry name with the framework's own lookup class.
        /// </summary>
        public static UnityGameFramework.Runtime.BaseComponent Base
        {
            get;
            private set;
        }

 
        public static UnityGameFramework.Runtime.DataNodeComponent DataNode
        {
            get;
            private set;
        }

        public static UnityGameFramework.Runtime.DataTableComponent DataTable
        {
            get;
            private set;
        }

        public static UnityGameFramework.Runtime.DebuggerComponent Debugger
        {
            get;
            private set;
        }

        public static UnityGameFramework.Runtime.DownloadComponent Download
        {
            get;
            private set;
        }

 
        public static UnityGameFramework.Runtime.EntityComponent Entity
        {
            get;
            private set;
        }

        public static UnityGameFramework.Runtime.EventComponent Event
        {
            get;
            private set;
        }

        public static UnityGameFramework.Runtime.FsmComponent Fsm
        {
            get;
            private set;
        }

        public static UnityGameFramework.Runtime.LocalizationComponent Localization
        {
            get;
            private set;
        }

        public static UnityGameFramework.Runtime.NetworkComponent Network
        {
            get;
            private set;
        }

        public static UnityGameFramework.Runtime.ObjectPoolComponent ObjectPool
        {
            get;
            private set;
        }

        public static UnityGameFramework.Runtime.ProcedureComponent Procedure
        {
            get;
            private set;
        }

        public static UnityGameFramework.Runtime.ResourceComponent Resource
        {
            get;
            private set;
        }

        public static UnityGameFramework.Runtime.SceneComponent Scene
        {
            get;
            private set;
        }

        public static UnityGameFramework.Runtime.SettingComponent Setting
        {
            get;
            private set;
        }

        public static UnityGameFramework.Runtime.SoundComponent Sound
        {
            get;
            private set;
        }

        /// <summary>
        /// UI is read elsewhere, e.g. by ImageShow to parent its sign objects and by
        /// CheckSignAndShowRacing to open a form, so those rely on this Start having run first.
        /// </summary>
        public static UnityGameFramework.Runtime.UIComponent UI
        {
            get;
            private set;
        }

        public static UnityGameFramework.Runtime.WebRequestComponent WebRequest
        {
            get;
            private set;
        }

        private static void InitBuiltinComponents()
        {
            // One lookup per property; the order inside this method does not matter because no
            // lookup reads another property.
            Base = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.BaseComponent>();

            DataNode = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.DataNodeComponent>();
            DataTable = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.DataTableComponent>();
            Debugger = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.DebuggerComponent>();
            Download = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.DownloadComponent>();
         
            Entity = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.EntityComponent>();
            Event = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.EventComponent>();
            Fsm = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.FsmComponent>();
            Localization = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.LocalizationComponent>();
            Network = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.NetworkComponent>();
            ObjectPool = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.ObjectPoolComponent>();
            Procedure = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.ProcedureComponent>();
            Resource = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.ResourceComponent>();
            Scene = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.SceneComponent>();
            Setting = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.SettingComponent>();
            Sound = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.SoundComponent>();
            UI = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.UIComponent>();
            WebRequest = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.WebRequestComponent>();
        }

        /// <summary>
        /// Built-in components are assigned before custom ones. The properties are static, so Start
        /// on any GameEntry instance fills them for the whole game.
        /// </summary>
        private void Start()
        {
            InitBuiltinComponents();
            InitCustomComponents();
        }

        /// <summary>
        /// Project-specific components, filled by InitCustomComponents after the built-in ones.
        /// </summary>
        public static BuiltinDataComponent BuiltinData
        {
            get;
            private set;
        }

        public static HPBarComponent HPBar
        {
            get;
            private set;
        }

        public static WebRequestToServerComponent WebRequestToServerComponent
        {
            get;
            private set;
        }

        public static GameData GameData
        {
            get;
            private set;
        }

        public static AugmentedRealityComponent AugmentedRealityComponent
        {
            get;
            private set;
        }

        /// <summary>
        /// Lower-case name kept as is; it holds the EntityRenderComponent and its two render
        /// cameras.
        /// </summary>
        public static EntityRenderComponent entityRenderManager
        {
            get;
            private set;
        }

        public static AudioSourcePlayVoiceManager AudioSourcePlayVoiceManager
        {
            get;
            private set;
        }

        public static MissionManager MissionManager
        {
            get;
            private set;
        }

        public static BagItemManager BagItemManager
        {
            get;
            private set;
        }

        public static PhotoManager PhotoManager
        {
            get;
            private set;
        }

        public static ImageDownLoadHelper ImageDownLoadHelper
        {
            get;
            private set;
        }

        /// <summary>
        /// Uses the same lookup as the built-in group; EntityRenderComponent, which derives from
        /// GameFrameworkComponent, is one of the types found this way.
        /// </summary>
        private static void InitCustomComponents()
        {
            BuiltinData = UnityGameFramework.Runtime.GameEntry.GetComponent<BuiltinDataComponent>();
            HPBar = UnityGameFramework.Runtime.GameEntry.GetComponent<HPBarComponent>();
            WebRequestToServerComponent = UnityGameFramework.Runtime.GameEntry.GetComponent<WebRequestToServerComponent>();
            GameData = UnityGameFramework.Runtime.GameEntry.GetComponent<GameData>();
            AugmentedRealityComponent = UnityGameFramework.Runtime.GameEntry.GetComponent<AugmentedRealityComponent>();
            entityRenderManager = UnityGameFramework.Runtime.GameEntry.GetComponent<EntityRenderComponent>();
            AudioSourcePlayVoiceManager = UnityGameFramework.Runtime.GameEntry.GetComponent<AudioSourcePlayVoiceManager>();
            MissionManager = UnityGameFramework.Runtime.GameEntry.GetComponent<MissionManager>();
            BagItemManager = UnityGameFramework.Runtime.GameEntry.GetComponent<BagItemManager>();
            PhotoManager = UnityGameFramework.Runtime.GameEntry.GetComponent<PhotoManager>();
            ImageDownLoadHelper = UnityGameFramework.Runtime.GameEntry.GetComponent<ImageDownLoadHelper>();
        }
    }
}

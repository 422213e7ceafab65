/*
 * Base of the game's uGUI forms. It passes the framework's form lifecycle on to the forms and gives
 * them Close(). When the form has a Lua script (Assets/GameMain/UI/UILua/<form asset name>.txt), the
 * script runs on init in its own environment, scriptEnv, where `self` is the form; DoLuaBindMethod
 * then lets a form pick its Lua functions out of that environment.
 */
using System.IO;
using UnityEngine;
using UnityGameFramework.Runtime;
using XLua;

namespace TeltaTix
{
    public abstract class UGuiForm : UIFormLogic
    {
        private static LuaEnv luaEnv;

        protected LuaTable scriptEnv;
        private string luaScript;
        private string luaScriptName;

        public void Close()
        {
            Close(false);
        }

        /// <summary>
        /// 关闭界面。ignoreFade 为真时不做淡出；此处界面没有淡出动画，两种方式都立即关闭。
        /// </summary>
        public void Close(bool ignoreFade)
        {
            StopAllCoroutines();
            GameEntry.UI.CloseUIForm(this);
        }

        /// <summary>
        /// 运行界面的 lua 脚本，子类在此之后从 scriptEnv 取出各个函数。
        /// </summary>
        public virtual void DoLuaBindMethod()
        {
            if (luaEnv == null)
            {
                luaEnv = new LuaEnv();
            }
            scriptEnv = luaEnv.NewTable();
            LuaTable meta = luaEnv.NewTable();
            meta.Set("__index", luaEnv.Global);
            scriptEnv.SetMetaTable(meta);
            meta.Dispose();
            scriptEnv.Set("self", this);
            luaEnv.DoString(luaScript, luaScriptName, scriptEnv);
        }

        protected internal override void OnInit(object userData)
        {
            base.OnInit(userData);
            luaScriptName = Path.GetFileNameWithoutExtension(UIForm.UIFormAssetName);
            // 同步读取 lua 文本(资源名相对工程目录,与编辑器资源模式相同),OnInit/OnOpen 之前函数已绑定。
            string luaPath = Path.Combine(Path.GetDirectoryName(Application.dataPath), AssetUtility.GetLuaTextAsset(luaScriptName));
            if (File.Exists(luaPath))
            {
                luaScript = File.ReadAllText(luaPath);
                DoLuaBindMethod();
            }
            // 没有 lua 脚本的界面只用 C# 逻辑。
        }

        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
        }

        protected internal override void OnClose(object userData)
        {
            base.OnClose(userData);
        }

        protected internal override void OnPause()
        {
            base.OnPause();
        }

        protected internal override void OnResume()
        {
            base.OnResume();
        }

        protected internal override void OnCover()
        {
            base.OnCover();
        }

        protected internal override void OnReveal()
        {
            base.OnReveal();
        }

        protected internal override void OnRefocus(object userData)
        {
            base.OnRefocus(userData);
        }

        protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
        }
    }
}

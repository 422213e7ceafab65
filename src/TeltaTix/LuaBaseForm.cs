/*
 * Forwards a UGuiForm's lifecycle callbacks to Lua functions. DoLuaBindMethod reads named entries
 * from scriptEnv into delegate fields. Each override runs the base behaviour first, then calls the
 * matching Lua function if its field is set. Hooks only fire after binding, so a form bound after
 * OnInit never sees its Lua OnInit.
 */
using GameFramework.UI;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;
using TeltaTix;
using XLua;

namespace TeltaTix
{
    public class LuaBaseForm : UGuiForm
    {
        /// <summary>
        /// Each field holds the Lua function bound in DoLuaBindMethod; a null field means that hook
        /// is skipped.
        /// </summary>
        Action luaOnInit;
        Action luaOnOpen;
        Action luaOnClose;
        Action luaOnResume;
        Action luaOnPause;
        Action luaOnCover;
        Action luaOnReveal;
        Action luaOnRefocus;
        /// <summary>
        /// Receives the frame time as text rather than a number.
        /// </summary>
        Action<string> luaOnUpdate;

        protected internal override void OnInit(object userData)
        {
            // Base handling runs before the Lua hook here and in every override below, so Lua sees
            // the form's state after the framework has processed the event.
            base.OnInit(userData);
            if (luaOnInit != null)
            {
                luaOnInit();
            }
        }

        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            if (luaOnOpen != null)
            {
                luaOnOpen();
            }
        }

        protected internal override void OnClose(object userData)
        {
            base.OnClose(userData);
            if (luaOnClose != null)
            {
                luaOnClose();
            }
        }

        protected internal override void OnResume()
        {
            base.OnResume();
            if (luaOnResume != null)
            {
                luaOnResume();
            }
        }

        protected internal override void OnPause()
        {
            base.OnPause();
            if (luaOnPause != null)
            {
                luaOnPause();
            }
        }

        protected internal override void OnCover()
        {
            base.OnCover();
            if (luaOnCover != null)
            {
                luaOnCover();
            }
        }

        protected internal override void OnReveal()
        {
            base.OnReveal();
            if (luaOnReveal != null)
            {
                luaOnReveal();
            }
        }

        protected internal override void OnRefocus(object userData)
        {
            base.OnRefocus(userData);
            if (luaOnRefocus != null) {
                luaOnRefocus();
            }
        }

        protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            if (luaOnUpdate != null)
            {
                // Only the unscaled real time is passed, formatted with the current culture, so
                // 0.016f may arrive as "0.016" or "0,016".
                luaOnUpdate(realElapseSeconds.ToString());
            }
        }

        public override void DoLuaBindMethod()
        {
            base.DoLuaBindMethod();

            // Keys are looked up by exact name, so a Lua function named differently stays unbound.
            scriptEnv.Get("OnInit", out luaOnInit);
            scriptEnv.Get("OnOpen", out luaOnOpen);
            scriptEnv.Get("OnClose", out luaOnClose);
            scriptEnv.Get("OnResume", out luaOnResume);
            scriptEnv.Get("OnPause", out luaOnPause);
            scriptEnv.Get("OnCover", out luaOnCover);
            scriptEnv.Get("OnReveal", out luaOnReveal);
            scriptEnv.Get("OnRefocus", out luaOnRefocus);
            scriptEnv.Get("OnUpdate", out luaOnUpdate);
        }

    }
}

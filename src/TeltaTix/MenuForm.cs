/*
 * Declares an empty menu form whose open, close and resume hooks only pass through to the UGuiForm
 * base behaviour.
 */
namespace TeltaTix
{
    /// <summary>
    /// 详细菜单界面。
    /// </summary>
    public class MenuForm : UGuiForm
    {
        public MenuForm()
        {
        }

        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
        }

        protected internal override void OnClose(object userData)
        {
            base.OnClose(userData);
        }

        protected internal override void OnResume()
        {
            base.OnResume();
        }
    }
}

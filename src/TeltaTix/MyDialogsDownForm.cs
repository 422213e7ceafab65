/*
 * The guide's dialog at the bottom of the screen (UIExtension.OpenMyDialogDown): a DialogForm on its
 * own prefab.
 */
namespace TeltaTix
{
    public class MyDialogsDownForm : DialogForm
    {
    }
}

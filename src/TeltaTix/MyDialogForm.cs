/*
 * The guide's own dialog (UIExtension.OpenMyDialog): a DialogForm on its own prefab.
 */
namespace TeltaTix
{
    public class MyDialogForm : DialogForm
    {
    }
}

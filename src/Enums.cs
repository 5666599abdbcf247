/*
 * Declares three enumerations for button arrangement, list orientation and sorting options.
 */
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace DoubleListBoxControl
{
    /// <summary>
    /// Underlying values follow declaration order, as the trailing comments show, so reordering
    /// members changes their integer values.
    /// </summary>
    public enum ButtonLayoutType
    {
        AddAll_Add_Remove_Removeall,// 0
        Add_Remove_AddAll_RemoveAll, // 1
        Add_AddAll_Remove_RemoveAll, // 2
        Add_AddAll_RemoveAll_Remove, // 3
        Add_Remove // 4
    }

    public enum LayoutType
    {
        Horizontal,
        Vertical
    }

    public enum SortOrderType
    {
        TextAscending,
        TextDescending,
        ValueAscending,
        ValueDescending
    }
}

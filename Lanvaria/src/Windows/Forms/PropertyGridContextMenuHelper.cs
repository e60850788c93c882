/*
 * Asks a PropertyGrid whether the value of its selected item should be serialized. It does this by
 * calling the internal WinForms GridEntry.ShouldSerializePropertyValue through reflection on the
 * selected GridItem. If reflection cannot find the type or method, it answers true.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using System.Security.Permissions;
using Lanvaria.Windows.Forms.Design;
using Lanvaria.Windows.Forms.ComponentModel;
using System.Xml.XPath;
using System.Xml.Schema;

namespace Lanvaria.Windows.Forms
{
	/// <summary>
	/// PropertyGrid右键菜单帮助类
	/// </summary>
    public class PropertyGridContextMenuHelper
    {
        #region ShouldSerializeSelectedValue(pg)

        /// <summary>
        /// 判断选中项的值是否需要序列化
        /// </summary>
        /// <param name="pg">属性面板</param>
        /// <returns>选中项的值是否需要序列化</returns>
        public static bool ShouldSerializeSelectedValue(PropertyGrid pg)
        {
            // No selected item means there is nothing to serialize.
            if (pg.SelectedGridItem == null)
            {
                return false;
            }
            GridItem gridItem = pg.SelectedGridItem;
            // With an assembly-qualified name, Type.GetType returns null instead of throwing when
            // the type is not found; the fallback below then applies.
            Type gridEntryType = Type.GetType("System.Windows.Forms.PropertyGridInternal.GridEntry, System.Windows.Forms");
            if (gridEntryType != null)
            {
                MethodInfo methodInfo = gridEntryType.GetMethod("ShouldSerializePropertyValue", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic);
                if (methodInfo != null)
                {
                    // The selected GridItem is used as the instance, so this only works when it is
                    // a GridEntry. The empty argument array matches the parameterless method.
                    return (bool)methodInfo.Invoke(gridItem, new object[] { });
            }
            }
            // Fallback used when reflection fails: the value is treated as needing serialization.
            return true;
        }
        #endregion ShouldSerializeSelectedValue()
    }
}

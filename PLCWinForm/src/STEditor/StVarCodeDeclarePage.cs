/*
 * A tab page that owns one StEditor, created with the page but placed on it only when Init adds it
 * to Controls; Init always returns 0.
 */
using Lanvaria.Windows.Forms.Tools;

namespace PLCWinForm.STEditor
{
    /// <summary>
    /// 用来区分声明区代码编辑与逻辑运转代码编辑的页
    /// </summary>
    public class StVarCodeDeclarePage : TabPageAdv
    {
        public StEditor CodePage;

        public StVarCodeDeclarePage() : base()
        {
            CodePage = new StEditor();
        }
        public int Init()
        {
            this.Controls.Add(CodePage);
            return 0;
        }
    }
}

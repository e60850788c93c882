namespace PLCWinForm.STEditor
{
    partial class StAutoVarCreatorcs
    {
        public DevExpress.XtraGrid.GridControl varDefineGrid;
        public CustomGridView varDefineView;
        private DevExpress.XtraGrid.Columns.GridColumn scopeCol;
        private DevExpress.XtraGrid.Columns.GridColumn varNameCol;
        private DevExpress.XtraGrid.Columns.GridColumn typeCol;
        private DevExpress.XtraGrid.Columns.GridColumn initCol;
        private DevExpress.XtraGrid.Columns.GridColumn flagCol;
        private DevExpress.XtraGrid.Columns.GridColumn commentCol;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit _commentControl;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox scopeCombox;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit varNameTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox typeCombox;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit initTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit initComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit flagComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit repositoryItemRichTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemFontEdit varNameEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemFontEdit repositoryItemFontEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;

        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
    }
}

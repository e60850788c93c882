/*
 * Builds the ST editor's right-click menu: ContextFillMenu adds the items in order through
 * AddMenuItem, which gives each a localized caption and, for a ToolStrip provider, an icon from
 * _imageList, and then IsEnableItem runs once every item exists.
 */
using System;
using System.Windows.Forms;
using PLCWinForm.Base;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace PLCWinForm.STEditor
{
    public partial class StEditor
    {
        /// <summary>
        /// MenuFill handler: puts the ST editor's own items in place of the editing surface's
        /// default menu (edit commands, comment, folding, monitor and jump items), each with the
        /// image of the same key in the image list given to InitConfig, then disables what does
        /// not apply now (IsEnableItem).
        /// </summary>
        private void ContextFillMenu(IContextMenuProvider contextMenuProvider)
        {
            (contextMenuProvider as ToolStrip)?.Items.Clear();
            // The order of these calls is the menu's order; groups are split by separators.
            AddMenuItem(contextMenuProvider, "STR_36009", "EditUndo.ico", OpUndo);
            AddMenuItem(contextMenuProvider, "STR_36010", "EditRedo.ico", OpRedo);
            contextMenuProvider.AddContextMenuSeparator();
            AddMenuItem(contextMenuProvider, "STR_36011", "EditCut.ico", OpCut);
            AddMenuItem(contextMenuProvider, "STR_36012", "EditCopy.ico", OpCopy);
            AddMenuItem(contextMenuProvider, "STR_36013", "EditPaste.ico", OpPaste);
            AddMenuItem(contextMenuProvider, "STR_36014", "SelectionAll", OpSelAll);
            contextMenuProvider.AddContextMenuSeparator();
            AddMenuItem(contextMenuProvider, "STR_36016", "Comment", AnnotateSelBlock);
            AddMenuItem(contextMenuProvider, "STR_36017", "Uncomment", CancelNoteSelBlock);
            AddMenuItem(contextMenuProvider, "STR_36018", "ExpandAll", OpExpendAll);
            AddMenuItem(contextMenuProvider, "STR_36019", "Collapse", OpCollapseAll);
            contextMenuProvider.AddContextMenuSeparator();
            AddMenuItem(contextMenuProvider, "STR_36015", "Instruct", ModifyVarValue);
            AddMenuItem(contextMenuProvider, "STR_36026", "varLocal", AddVarToMonitorForm);
            AddMenuItem(contextMenuProvider, "STR_36029", "FB", JumpToFBInstanceMonitorView);
            AddMenuItem(contextMenuProvider, "STR_36027", "varGlobal", JumpToVarLocation);
            AddMenuItem(contextMenuProvider, "STR_36028", "Struct", JumpToDataTypeLocation);
            // Must stay after the last AddMenuItem, since it works on the items already added.
            IsEnableItem(contextMenuProvider);
        }

        private void AddMenuItem(IContextMenuProvider contextMenuProvider, string textId, string imageKey, EventHandler handler)
        {
            // The caption is looked up by its string id, so the same menu follows the IDE's
            // language.
            contextMenuProvider.AddContextMenuItem(Languange.GetString(textId), handler);
            ToolStrip strip = contextMenuProvider as ToolStrip;
            // Only a provider that is a ToolStrip gets icons, and a key missing from _imageList
            // leaves that item without one.
            if (strip != null && _imageList.Images.ContainsKey(imageKey))
            {
                // The new item is taken to be the strip's last, so this relies on
                // AddContextMenuItem appending; an item added in between would receive the wrong
                // icon.
                strip.Items[strip.Items.Count - 1].Image = _imageList.Images[imageKey];
            }
        }
    }
}

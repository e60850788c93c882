/*
 * Paints a custom caption bar for an SfForm. It fills the bar, draws the title text, the close,
 * maximize, minimize and help glyphs, the form icon and an optional caption image. When an MDI
 * container shows a maximized child, it also paints a second bar below with the child's icon and
 * buttons. DrawCaption is the entry point: it computes each rectangle from the form's style,
 * border width, caption height and window state, stores it in a field and paints into it. Order
 * matters: DrawCaptionBar sets mdiCaptionRect before DrawMdiButtons reads it, and DrawCaptionIcon
 * sets iconRect before the MDI icon falls back on its size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VisualStyles = System.Windows.Forms.VisualStyles;

using Lanvaria.WinForms.Core;
using Lanvaria.WinForms.Core.Utils;
using Lanvaria.WinForms.Core.NativePaint;
using Lanvaria.WinForms.Controls.Styles;


namespace Lanvaria.WinForms.Controls
{
    /// <summary>
    /// Holds the form it paints for and the rectangles computed during the most recent paint. It
    /// creates no window of its own and draws only into the Graphics it is handed.
    /// </summary>
    internal class TitleBar : IDisposable
    {

        #region Fields
        /// <summary>
        /// Set by the constructor and cleared by Dispose(true). Every drawing and layout method
        /// dereferences it, so none of them can run after disposal.
        /// </summary>
        SfForm sfForm;
        /// <summary>
        /// Outer bounds of the caption buttons in form coordinates. DrawCaptionButtons recomputes
        /// them on every paint. They stay Empty until a paint runs with ControlBox set and a border
        /// style other than None.
        /// </summary>
        Rectangle closeRect = Rectangle.Empty;
        Rectangle maximizeRect = Rectangle.Empty;
        Rectangle minimizeRect = Rectangle.Empty;
        Rectangle helpRect = Rectangle.Empty;
        /// <summary>
        /// Written by DrawCaptionIcon. CalculateMdiIconRectangle reads its size for MDI children
        /// that are not SfForm, so the main icon has to be laid out first.
        /// </summary>
        Rectangle iconRect = Rectangle.Empty;
        /// <summary>
        /// Bounds of the buttons shown for a maximized MDI child, written by
        /// CalculateMdiButtonsRect.
        /// </summary>
        Rectangle mdiCloseRect = Rectangle.Empty;
        Rectangle mdiMaximizeRect = Rectangle.Empty;
        Rectangle mdiMinimizeRect = Rectangle.Empty;
        /// <summary>
        /// Reassigned only when the active child has HelpButton set; otherwise it keeps whatever
        /// value it last held.
        /// </summary>
        Rectangle mdiHelpRect = Rectangle.Empty;
        Rectangle mdiIconRect = Rectangle.Empty;
        /// <summary>
        /// Area given to the title text before CalculateTextRectangle trims it for the icon and
        /// buttons.
        /// </summary>
        Rectangle textRect = Rectangle.Empty;
        /// <summary>
        /// Square inside closeRect whose two diagonals, drawn corner to corner, form the X glyph.
        /// </summary>
        Rectangle closeIconRect = Rectangle.Empty;
        /// <summary>
        /// Square for the maximize glyph. The Maximized drawing path shifts it by two units and
        /// then moves it back, so it ends each paint at its computed position.
        /// </summary>
        Rectangle maxIconRect = Rectangle.Empty;
        /// <summary>
        /// Used only when the minimize button shows the two-square restore glyph for a minimized
        /// MDI child.
        /// </summary>
        Rectangle restoreIconRect = Rectangle.Empty;
        /// <summary>
        /// Set by DrawCaptionBar. Its width is the reference for right-aligning the MDI child
        /// buttons in CalculateMdiButtonsRect.
        /// </summary>
        Rectangle mdiCaptionRect = Rectangle.Empty;

        #endregion

        #region Internal Properties
        /// <summary>
        /// Gets the rectangle for the close button.
        /// </summary>
        internal Rectangle CloseRect
        {
            // Reflects the layout of the last DrawCaptionButtons pass, not the current window
            // state, so a caller reading it before the first paint gets Rectangle.Empty.
            get
            {
                return closeRect;
            }
        }
        /// <summary>
        /// Gets the rectangle for the maximize button.
        /// </summary>
        internal Rectangle MaximizeRect
        {
            get
            {
                return maximizeRect;
            }
        }
        /// <summary>
        /// Gets the rectangle for the minimize button.
        /// </summary>
        internal Rectangle MinimizeRect
        {
            get
            {
                return minimizeRect;
            }
        }
        /// <summary>
        /// Gets the rectangle for the help button.
        /// </summary>
        internal Rectangle HelpRect
        {
            get
            {
                return helpRect;
            }
        }

        /// <summary>
        /// Empty until DrawCaptionIcon runs with both ShowIcon and ControlBox set; after that it
        /// keeps the last computed position even if the icon is later hidden.
        /// </summary>
        internal Rectangle IconRect
        {
            get
            {
                return iconRect;
            }
        }

        /// <summary>
        /// Only meaningful while an MDI child is maximized in the container. Otherwise it holds the
        /// values from the last time one was.
        /// </summary>
        internal Rectangle MdiCloseRect
        {
            get
            {
                return mdiCloseRect;
            }
        }

        internal Rectangle MdiMaximizeRect
        {
            get
            {
                return mdiMaximizeRect;
            }
        }

        internal Rectangle MdiMinimizeRect
        {
            get
            {
                return mdiMinimizeRect;
            }
        }

        internal Rectangle MdiHelpRect
        {
            get
            {
                return mdiHelpRect;
            }
        }

        #endregion

        #region constructor
        /// <summary>
        /// Only stores the form; no layout exists until the first DrawCaption call fills the
        /// rectangle fields.
        /// </summary>
        public TitleBar( SfForm form )
        {
            this.sfForm = form;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Releases the resources used by the title bar.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) drops the form reference, the only thing the class releases.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Drawing Methods
        /// <summary>
        /// Draws the title bar with given rectangle.
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="rect"></param>
        /// 
        internal void DrawCaption(Graphics graphics, Rectangle rect)
        {
            // The border width comes from the active style when the form contains focus and from
            // the inactive style otherwise. Every later offset adds this width, so the whole
            // layout can shift when focus changes and the two widths differ.
            float borderThickness = sfForm.ContainsFocus ? sfForm.Style.Border.Width : sfForm.Style.InactiveBorder.Width;
            var captionHeight = sfForm.GetCaptionBarHeight();
            Form mdiChild = sfForm.ActiveMdiChild;
            SfForm mdiSfChild = mdiChild as SfForm;
            var mdiCaptionHeight = sfForm.GetMdiCaptionBarHeight();
            Color captionColor = sfForm.Style.TitleBar.BackColor;
            Color mdiCaptionColor = sfForm.Style.MdiChild.TitleBarBackColor;

            // The bar is filled first so that text, buttons, icon and image all paint over it.
            DrawCaptionBar(graphics, CalculateTitleBarRectangle(rect, captionHeight), captionColor);

            // Example with a border of 1 and zero padding on a form 800 wide: X = 1 + 20 + 0 = 21
            // and width = 800 − (25 + 1 + 0) = 774. The top padding is added except when the form
            // allows rounded corners, runs on Windows 11 and is not an MDI child. That same
            // three-part condition recurs throughout the class to drop vertical offsets in the
            // rounded case.
            textRect = new Rectangle(( int )borderThickness + 20 + sfForm.Style.TitleBar.Padding.Left, ( int )borderThickness + ( ( !sfForm.AllowRoundedCorners || !sfForm.IsWindows11 || sfForm.IsMdiChild ) ? sfForm.Style.TitleBar.Padding.Top : 0 ), rect.Width - ( 25 + ( int )borderThickness + sfForm.Style.TitleBar.Padding.Right ), captionHeight - sfForm.Style.TitleBar.Padding.Bottom );

            // The child bar starts at 4 + border + caption height, directly under the main bar
            // placed by CalculateTitleBarRectangle with its 4-pixel top offset. DrawCaptionBar
            // also records mdiCaptionRect on this call.
            if (sfForm.IsMdiContainer && mdiChild != null && mdiChild.WindowState == FormWindowState.Maximized)
                DrawCaptionBar(graphics, new Rectangle(( int )borderThickness, 4 + ( int )borderThickness + captionHeight, rect.Width - ( int )borderThickness, mdiCaptionHeight), mdiCaptionColor);
           
            // Buttons and icon receive a rectangle at the origin spanning the full width and
            // caption height. Their own methods add the border and alignment offsets.
            DrawCaptionText(graphics, textRect);
            DrawCaptionButtons(graphics, new Rectangle(0, 0, rect.Width, captionHeight));
            DrawCaptionIcon(graphics, new Rectangle(0, 0, rect.Width, captionHeight));
            // The form's caption image is drawn with no vertical offset. A maximized SfForm
            // child's image is shifted down by the caption height into the child bar; a child that
            // is not an SfForm has no Style to read and gets no image.
            DrawCaptionImage(graphics, sfForm, 0);
            if (sfForm.IsMdiContainer && mdiSfChild != null && mdiChild.WindowState == FormWindowState.Maximized)
                DrawCaptionImage(graphics, mdiSfChild, captionHeight);
        }

        internal void DrawCloseButton(Graphics g, Color backColor, Color buttonColor, System.Drawing.Image image)
        {
            // A maximized MDI child paints no caption buttons of its own. The container draws its
            // buttons through DrawMdiButtons instead.
            if (sfForm.IsMdiChild && sfForm.WindowState == FormWindowState.Maximized)
                return;
            // The pen width is one logical unit scaled to the device DPI and truncated to an int,
            // so at 150% scaling 1.5 becomes 1.
            using (Pen p = new Pen(buttonColor, (int)DpiAware.LogicalToDeviceUnits(1f)))
            {
                // The background is filled before the image or glyph, covering whatever the
                // previous paint left in the button.
                g.FillRectangle(new SolidBrush(backColor), closeRect);

                // A custom image is stretched over the whole closeRect and replaces the drawn
                // glyph entirely.
                if (image != null)
                {
                    g.DrawImage(image, closeRect);

                    return;
                }
                // The first diagonal runs top-left to bottom-right; the next line runs top-right
                // to bottom-left, completing the X.
                g.DrawLine(p, closeIconRect.X, closeIconRect.Y, closeIconRect.Right, closeIconRect.Bottom);
                g.DrawLine(p, closeIconRect.X + closeIconRect.Width, closeIconRect.Y, closeIconRect.X, closeIconRect.Bottom);
            }
        }

        internal void DrawHelpButton(Graphics g, Color backColor, Color buttonColor, System.Drawing.Image image)
        {
            // Same rule as the close button: a maximized MDI child leaves its buttons to the
            // container.
            if (sfForm.IsMdiChild && sfForm.WindowState == FormWindowState.Maximized)
                return;            

            g.FillRectangle(new SolidBrush(backColor), helpRect);
            if (image != null)
            {
                g.DrawImage(image, helpRect);
                return;
            }

            // Without an image, the glyph is a question mark in 14-point Segoe UI, centered both
            // ways in helpRect.
            g.DrawString("?", new Font("Segoe UI", 14, FontStyle.Regular), new SolidBrush(buttonColor), helpRect, new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
        }

        internal void DrawMinimizeButton(Graphics g, Color backColor, Color buttonColor, System.Drawing.Image image)
        {
            // The inset is computed from the configured minimize button width rather than from
            // minimizeRect. The drawn line is therefore about lineMargin long. For example, width
            // 46 and margin 10 give an inset of 18 on each side and a 10-pixel line.
            var width = sfForm.GetMinButtonSize().Width;
            var lineMargin = (int)DpiAware.LogicalToDeviceUnits(10f);

            
            if (sfForm.IsMdiChild && sfForm.WindowState == FormWindowState.Maximized)
                return;

            using (Pen p = new Pen(buttonColor))
            {
                p.Width = (int)DpiAware.LogicalToDeviceUnits(1f);                
                g.FillRectangle(new SolidBrush(backColor), minimizeRect);

                if (image != null)
                {
                    g.DrawImage(image, minimizeRect);
                    return;
                }
                
                // A minimized MDI child shows a restore glyph of two overlapping squares in the
                // minimize slot instead of the dash.
                if (sfForm.WindowState == FormWindowState.Minimized && sfForm.IsMdiChild)
                {
                    int rectSize = (int)DpiAware.LogicalToDeviceUnits(9f); // Size of rectangles
                    int offset = (int)DpiAware.LogicalToDeviceUnits(2f); // Offset for the second rectangle


                    // A 9-unit square is centered in the button and nudged one pixel lower than
                    // exact center.
                    restoreIconRect = new Rectangle(minimizeRect.X + (minimizeRect.Width - rectSize) / 2, // Center horizontally
                                                                minimizeRect.Y + 1 + (minimizeRect.Height - rectSize) / 2, // Center vertically
                                                                rectSize, rectSize);



                    g.FillRectangle(new SolidBrush(backColor), minimizeRect);

                    // Draw the second rectangle (top-right, partially overlapping)
                    restoreIconRect.X += offset;
                    // The back square, shifted two units right and up, is outlined first.
                    restoreIconRect.Y -= offset;
                    g.DrawRectangle(p, restoreIconRect);

                    // Draw the first rectangle (bottom-left)
                    restoreIconRect.X -= offset;
                    // The square moves back, is filled with the background to hide the back
                    // square's overlapping edges, then is outlined, so it appears in front.
                    restoreIconRect.Y += offset;

                    g.FillRectangle(new SolidBrush(backColor), restoreIconRect);
                    g.DrawRectangle(p, restoreIconRect);                    
                }
                else
                {

                    // Otherwise the glyph is a horizontal dash at the vertical middle of
                    // minimizeRect.
                    g.DrawLine(p, minimizeRect.X + (width - lineMargin) / 2,
                                            minimizeRect.Y + minimizeRect.Height / 2,
                                            minimizeRect.Right -
                                            (width - lineMargin) / 2, minimizeRect.Y + minimizeRect.Height / 2);
                }
            }
        }

        internal void DrawMaximizeButton(Graphics g, Color backColor, Color buttonColor, System.Drawing.Image image)
        {
            // Offset between the two squares of the restore glyph, scaled to the device DPI.
            int offSet = (int)DpiAware.LogicalToDeviceUnits(2f);

            if (sfForm.IsMdiChild && sfForm.WindowState == FormWindowState.Maximized)
                return;
            
            g.FillRectangle(new SolidBrush(backColor), maximizeRect);

            if (image != null)
            {
                g.DrawImage(image, maximizeRect);

                return;
            }

            using (Pen p = new Pen(buttonColor))
            {
                // Unlike the close and minimize pens, this width is kept as a float rather than
                // truncated.
                p.Width = DpiAware.LogicalToDeviceUnits(1f);

                // Normal and Minimized states show a single square (maximize). Maximized shows two
                // overlapping squares (restore).
                if (sfForm.WindowState == FormWindowState.Normal || sfForm.WindowState == FormWindowState.Minimized)
                {
                    g.DrawRectangle(p, maxIconRect);
                }
                else if (sfForm.WindowState == FormWindowState.Maximized)
                {

                    // The back square is drawn shifted up and right. The rectangle is then
                    // returned to its original place, filled to mask the overlap, and outlined as
                    // the front square.
                    maxIconRect.X += offSet;
                    maxIconRect.Y -= offSet;
                    g.DrawRectangle(p, maxIconRect);
                    maxIconRect.X -= offSet;
                    maxIconRect.Y += offSet;
                    g.FillRectangle(new SolidBrush(backColor), maxIconRect);
                    
                    g.DrawRectangle(p, maxIconRect);
                }
            }
        }

        /// <summary>
        /// Draws the max, min and close buttons.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// 
        internal void DrawCaptionButtons(Graphics g, Rectangle rect)
        {
            // Buttons are laid out and drawn only when the form has a control box and a border.
            // Otherwise the button rectangles keep their previous values. The MDI buttons at the
            // end are drawn either way, since DrawMdiButtons checks its own conditions.
            if (sfForm.ControlBox && sfForm.FormBorderStyle != FormBorderStyle.None)
            {
                var closeButtonSize = sfForm.GetCloseButtonSize();
                var maxButtonSize = sfForm.GetMaxButtonSize();
                var minButtonSize = sfForm.GetMinButtonSize();
                var helpButtonSize = sfForm.GetHelpButtonSize();

                int iButtonClose = closeButtonSize.Width, closeButtonHeight = closeButtonSize.Height;
                int iButtonMax = maxButtonSize.Width, iButtonMaxHeight = maxButtonSize.Height;
                int iButtonMin = minButtonSize.Width, iButtonMinHeight = minButtonSize.Height;
                int iButtonHelp = helpButtonSize.Width, iButtonHelpHeight = helpButtonSize.Height;

                // Side length of the close and maximize glyph squares, ten logical units scaled to
                // the device DPI.
                int buttonLength = (int)DpiAware.LogicalToDeviceUnits(10f);

                Color captionColor = sfForm.Style.TitleBar.BackColor;
                float borderThickness = sfForm.ContainsFocus ? sfForm.Style.Border.Width : sfForm.Style.InactiveBorder.Width;
                int y;

                // Need to draw all the 3 TitleBar buttons with smaller heights in Minimized state
                if (sfForm.WindowState == FormWindowState.Minimized)
                {
                    var yPos = 0;
                    if (borderThickness != 1)
                    {
                        yPos = 2 * (int)borderThickness;
                        y = yPos;
                    }
                    else
                    {
                        y = 5 + ( int )borderThickness;
                    }

                    closeButtonHeight = sfForm.GetMdiCloseButtonSize().Height - yPos;
                    iButtonMaxHeight = sfForm.GetMdiMaxButtonSize().Height - yPos;
                    iButtonMinHeight = sfForm.GetMdiMinButtonSize().Height - yPos;
                }
                else
                {

                    // Otherwise the buttons sit 5 pixels plus the border from the top, or at
                    // exactly the border width for a rounded Windows 11 top-level form.
                    y = ( ( ( !sfForm.AllowRoundedCorners || !sfForm.IsWindows11 || sfForm.IsMdiChild ) ? 5 : 0) + ( int )borderThickness );
                }
                // The chain anchors close at the right edge and places each next button
                // immediately left of the previous one, or right of it in right-to-left layout.
                // With width 800, border 1 and 46-pixel buttons, the X values are 752, 706, 660
                // and 614.
                closeRect = CalculateCloseRect(rect, borderThickness, iButtonClose, closeButtonHeight, y);
                maximizeRect = CalculateMaximizeRect(closeRect, iButtonMax, iButtonMaxHeight, y);
                minimizeRect = CalculateMinimizeRect(maximizeRect, iButtonMin, iButtonMinHeight, y);
                helpRect = CalculateHelpRect(minimizeRect, iButtonHelp, iButtonHelpHeight, y);

                // Centers the X glyph in the close button. With a 46×30 button and a 10-pixel
                // glyph, it starts 18 right and 10 down from closeRect's corner.
                closeIconRect = new Rectangle(closeRect.X + (iButtonClose - buttonLength) / 2, closeRect.Y + (closeButtonHeight - buttonLength) / 2, buttonLength, buttonLength);
                //Draw close button
                if (sfForm.CloseButtonVisible)
                    DrawCloseButton(g, captionColor, sfForm.Style.TitleBar.CloseButtonForeColor, sfForm.Style.TitleBar.CloseButtonImage);

                //Draw maximize button
                if (sfForm.MaximizeBox)
                {
                    // The chained positions assume every button is visible. Each reassignment
                    // moves a button next to the nearest visible one to its right (its left in
                    // RTL). Maximize takes close's slot when close is hidden, otherwise one
                    // maximize width beside it.
                    maximizeRect.X = !sfForm.CloseButtonVisible ?
                       closeRect.X : (sfForm.RightToLeft == RightToLeft.Yes && sfForm.RightToLeftLayout) ?
                       closeRect.X + iButtonMax : closeRect.X - iButtonMax;
                    // Horizontal centering uses 12 logical units while the square is 10, placing
                    // it one unit left of exact center. With the two-unit up-right offset of the
                    // restore glyph, the pair spans 12 units at 100% scaling.
                    maxIconRect = new Rectangle(maximizeRect.X + (iButtonMax - (int)DpiAware.LogicalToDeviceUnits(12f)) / 2, maximizeRect.Y + (iButtonMaxHeight - buttonLength) / 2, buttonLength, buttonLength);
                    DrawMaximizeButton(g, captionColor, sfForm.Style.TitleBar.MaximizeButtonForeColor, sfForm.Style.TitleBar.MaximizeButtonImage);
                }

                //Draw minimize button.
                if (sfForm.MinimizeBox)
                {
                    // Minimize sits beside maximize when maximize is shown, beside close when only
                    // close is shown, and in close's own slot when neither is. The step is the
                    // minimize width in each case.
                    minimizeRect.X = !sfForm.MaximizeBox ? !sfForm.CloseButtonVisible ?
                        closeRect.X : (sfForm.RightToLeft == RightToLeft.Yes && sfForm.RightToLeftLayout) ? closeRect.X + iButtonMin :
                        closeRect.X - iButtonMin : (sfForm.RightToLeft == RightToLeft.Yes && sfForm.RightToLeftLayout) ?
                        maximizeRect.X + iButtonMin : maximizeRect.X - iButtonMin;
                    DrawMinimizeButton(g, captionColor, sfForm.Style.TitleBar.MinimizeButtonForeColor, sfForm.Style.TitleBar.MinimizeButtonImage);
                }
                //Draw help buton
                if (sfForm.HelpButton)
                {
                    // Help follows the same rule one level further: it goes beside the nearest
                    // shown button among minimize, maximize and close, or into close's slot when
                    // none are shown.
                    helpRect.X = !sfForm.MinimizeBox ? !sfForm.MaximizeBox ? !sfForm.CloseButtonVisible ? closeRect.X : (sfForm.RightToLeft == RightToLeft.Yes && sfForm.RightToLeftLayout) ? closeRect.X +
                        iButtonHelp : closeRect.X - iButtonHelp : (sfForm.RightToLeft == RightToLeft.Yes && sfForm.RightToLeftLayout) ? maximizeRect.X + iButtonHelp :
                        maximizeRect.X - iButtonHelp : (sfForm.RightToLeft == RightToLeft.Yes && sfForm.RightToLeftLayout) ? minimizeRect.X + iButtonHelp :
                        minimizeRect.X - iButtonHelp;
                    DrawHelpButton(g, captionColor, sfForm.Style.TitleBar.HelpButtonForeColor, sfForm.Style.TitleBar.HelpButtonImage);
                }
            }
            // Drawn whether or not the control box section ran, because the MDI row depends on the
            // active child rather than on this form's own buttons.
            DrawMdiButtons(g);
        }

        internal void DrawMdiHelpButton(Graphics g, Color foreColor, System.Drawing.Image image)
        {
            if (image != null)
            {
                g.DrawImage(image, MdiHelpRect);
                return;
            }

            // The MDI help glyph is a smaller question mark, 9-point Times New Roman, centered in
            // mdiHelpRect.
            g.DrawString("?", new Font("Times New Roman", 9, FontStyle.Regular), new SolidBrush(foreColor), this.mdiHelpRect, new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
        }

        internal void DrawMdiCloseButton(Graphics g, Color foreColor, System.Drawing.Image image)
        {
            // The sizes come from the same call CalculateMdiButtonsRect used to size mdiCloseRect,
            // so centering against them matches the rectangle.
            Size closeButtonSize = sfForm.GetMdiCloseButtonSize();
            int iButtonClose = closeButtonSize.Width, closeButtonHeight = closeButtonSize.Height;
            if (image != null)
            {
                g.DrawImage(image, mdiCloseRect);

                return;
            }

            using (Pen p = new Pen(foreColor))
            {
                int buttonLength = (int)DpiAware.LogicalToDeviceUnits(8f);
                p.Width = DpiAware.LogicalToDeviceUnits(1f);
                // An 8-unit square is centered in the button, and its two diagonals form the X.
                Rectangle newCloseRect = new Rectangle(mdiCloseRect.X + (iButtonClose - buttonLength) / 2,
                                                       mdiCloseRect.Y + (closeButtonHeight - buttonLength) / 2,
                                                       buttonLength, buttonLength);
                g.DrawLine(p, newCloseRect.X, newCloseRect.Y, newCloseRect.Right, newCloseRect.Bottom);
                g.DrawLine(p, newCloseRect.X + newCloseRect.Width, newCloseRect.Y, newCloseRect.X, newCloseRect.Bottom);
            }
        }

        internal void DrawMdiMaximizeButton(Graphics g, Color backColor, Color foreColor, System.Drawing.Image image)
        {
            Size maximizeButtonSize = sfForm.GetMdiMaxButtonSize();
            int iButtonMax = maximizeButtonSize.Width, iButtonMaxHeight = maximizeButtonSize.Height;
            if (image != null)
            {
                g.DrawImage(image, MdiMaximizeRect);

                return;
            }

            using (Pen p = new Pen(foreColor))
            {
                // This row only appears for a maximized child, so the glyph is always the restore
                // form. A 7-unit square is centered and outlined, then a copy shifted two units
                // left and down is filled with the child bar's back color and outlined on top.
                int buttonLength = (int)DpiAware.LogicalToDeviceUnits(7f);
                int offSet = (int)DpiAware.LogicalToDeviceUnits(2f);
                p.Width = DpiAware.LogicalToDeviceUnits(1f);
                Rectangle newMaxRect = new Rectangle(mdiMaximizeRect.X + (iButtonMax - buttonLength) / 2, mdiMaximizeRect.Y + (iButtonMaxHeight - buttonLength) / 2, buttonLength, buttonLength);

                g.DrawRectangle(p, newMaxRect);
                newMaxRect.X -= offSet;
                newMaxRect.Y += offSet;
                g.FillRectangle(new SolidBrush(backColor), newMaxRect);
                g.DrawRectangle(p, newMaxRect);
            }
        }

        internal void DrawMdiMinimizeButton(Graphics g, Color foreColor, System.Drawing.Image image)
        {
            var width = sfForm.GetMdiMinButtonSize().Width;
            if (image != null)
            {
                g.DrawImage(image, MdiMinimizeRect);

                return;
            }

            using (Pen p = new Pen(foreColor))
            {
                int lineWidth = (int)DpiAware.LogicalToDeviceUnits(8f);
                p.Width = DpiAware.LogicalToDeviceUnits(1f);

                //Draw line for minimize
                g.DrawLine(p, mdiMinimizeRect.X + (width - lineWidth) / 2,
                                       mdiMinimizeRect.Y + mdiMinimizeRect.Height / 2,
                                       mdiMinimizeRect.Right -
                                       (width - lineWidth) / 2, mdiMinimizeRect.Y + mdiMinimizeRect.Height / 2);
            }
        }

        internal void DrawMdiButtons(Graphics g)
        {
            Form mdiChild = sfForm.ActiveMdiChild;
            // The MDI row exists only in a container whose active child is maximized; in every
            // other case nothing is laid out or drawn.
            if (mdiChild == null || mdiChild.WindowState != FormWindowState.Maximized || !sfForm.IsMdiContainer)
                return;
            // mdiCaptionRect was refreshed by DrawCaptionBar earlier in the same DrawCaption pass,
            // so the rectangles track the current width.
            CalculateMdiButtonsRect(this.mdiCaptionRect);
            DrawMdiCloseButton(g, sfForm.Style.MdiChild.CloseButtonForeColor, sfForm.Style.MdiChild.CloseButtonImage);
            DrawMdiMaximizeButton(g, sfForm.Style.MdiChild.TitleBarBackColor, sfForm.Style.MdiChild.MaximizeButtonForeColor, sfForm.Style.MdiChild.MaximizeButtonImage);
            DrawMdiMinimizeButton(g, sfForm.Style.MdiChild.MinimizeButtonForeColor, sfForm.Style.MdiChild.MinimizeButtonImage);
            // Help is drawn only when the active child has HelpButton set, matching the condition
            // under which mdiHelpRect was updated.
            if (!mdiChild.HelpButton)
                return;
            DrawMdiHelpButton(g, sfForm.Style.MdiChild.HelpButtonForeColor, sfForm.Style.MdiChild.HelpButtonImage);
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Releases the resources used by the title bar.
        /// </summary>
        /// <param name="dispose"></param>
        protected void Dispose(bool dispose)
        {
            // When called with false, nothing is released; only true clears the form reference.
            if (!dispose)
                return;
            this.sfForm = null;
        }

        #endregion

        
        #region Title bar needed drawing functions
        Rectangle CalculateCloseRect(Rectangle rect, float borderThickness, int buttonWidth, int buttonHeight, int y)
        {
            // X = width − (button width + 1 + border). For example, 800 − (46 + 1 + 1) = 752. In
            // right-to-left layout, close moves to the left edge, just inside the border.
            Rectangle closeRect = new Rectangle(rect.Width - (buttonWidth + 1 + ( int )borderThickness), y, buttonWidth, buttonHeight);
            if (sfForm.RightToLeft == RightToLeft.Yes && sfForm.RightToLeftLayout)
                closeRect.X = rect.Left + ( int )borderThickness;
            return closeRect;
        }
        Rectangle CalculateMaximizeRect(Rectangle closeRect, int buttonWidth, int buttonHeight, int y)
        {
            // Placed immediately left of close, or immediately right of it when the layout is
            // mirrored.
            Rectangle maximizeRect = new Rectangle(closeRect.Left - buttonWidth, y, buttonWidth, buttonHeight);
            if (sfForm.RightToLeft == RightToLeft.Yes && sfForm.RightToLeftLayout)
                maximizeRect.X = closeRect.X + buttonWidth;
            return maximizeRect;
        }
        Rectangle CalculateMinimizeRect(Rectangle maximizeRect, int buttonWidth, int buttonHeight, int y)
        {
            // Same adjacency rule relative to the maximize rectangle.
            Rectangle minimizeRect = new Rectangle(maximizeRect.Left - buttonWidth, y, buttonWidth, buttonHeight);
            if (sfForm.RightToLeft == RightToLeft.Yes && sfForm.RightToLeftLayout)
                minimizeRect.X = maximizeRect.X + buttonWidth;
           
            return minimizeRect;
        }
        Rectangle CalculateHelpRect(Rectangle minimizeRect, int buttonWidth, int buttonHeight, int y)
        {
            // Same adjacency rule relative to the minimize rectangle.
            Rectangle helpRect = new Rectangle(minimizeRect.Left - buttonWidth, y, buttonWidth, buttonHeight);
            if (sfForm.RightToLeft == RightToLeft.Yes && sfForm.RightToLeftLayout)
                helpRect.X = minimizeRect.X + buttonWidth;
            return helpRect;
        }
        void CalculateMdiButtonsRect(Rectangle mdiCaptionRect)
        {
            var captionHeight = sfForm.GetCaptionBarHeight();
            var mdiCaptionHeight = sfForm.GetMdiCaptionBarHeight();
            float borderThickness = sfForm.ContainsFocus ? sfForm.Style.Border.Width : sfForm.Style.InactiveBorder.Width;

            Form mdiChild = sfForm.ActiveMdiChild;
            Size closeButtonSize = sfForm.GetMdiCloseButtonSize();
            Size maximizeButtonSize = sfForm.GetMdiMaxButtonSize();
            Size minimizeButtonSize = sfForm.GetMdiMinButtonSize();
            Size helpButtonSize = sfForm.GetMdiHelpButtonSize();

            // The bottom of the child bar is the main caption height plus the child caption
            // height. Each button's top is that value plus the border, minus its own height, minus
            // 4. For example, caption 30, child bar 24, border 1 and a 20-high button give y = 55
            // − 24 = 31.
            int buttonHeight = captionHeight + mdiCaptionHeight;

            // Close's right edge sits 10 pixels inside the right end of mdiCaptionRect, and the
            // other buttons chain leftward from it.
            mdiCloseRect = new Rectangle(mdiCaptionRect.Width - closeButtonSize.Width - 10, buttonHeight + ( int )borderThickness - closeButtonSize.Height - 4, closeButtonSize.Width, closeButtonSize.Height);
            mdiMaximizeRect = new Rectangle(mdiCloseRect.Left - maximizeButtonSize.Width, buttonHeight + ( int )borderThickness - maximizeButtonSize.Height - 4, maximizeButtonSize.Width, maximizeButtonSize.Height);
            mdiMinimizeRect = new Rectangle(mdiMaximizeRect.Left - minimizeButtonSize.Width, buttonHeight + ( int )borderThickness - minimizeButtonSize.Height - 4, minimizeButtonSize.Width, minimizeButtonSize.Height);

            if (mdiChild != null && mdiChild.HelpButton)
                mdiHelpRect = new Rectangle(mdiMinimizeRect.Left - helpButtonSize.Width, buttonHeight + ( int )borderThickness - helpButtonSize.Height - 4, helpButtonSize.Width, helpButtonSize.Height);

            // Only a mirrored layout continues. The buttons are then re-laid from x = 10 rightward
            // in the order close, maximize, minimize, help; their vertical positions are left as
            // computed above.
            if (!sfForm.RightToLeftLayout || (sfForm.RightToLeft != RightToLeft.Yes))
                return;

            mdiCloseRect.X = 10;
            mdiMaximizeRect.X = mdiCloseRect.X + mdiCloseRect.Width;
            mdiMinimizeRect.X = mdiMaximizeRect.X + mdiMaximizeRect.Width;

            if (mdiChild == null || !mdiChild.HelpButton)
                return;

            mdiHelpRect.X = mdiMinimizeRect.X + mdiMinimizeRect.Width;
        }

        
        Rectangle CalculateTitleBarRectangle(Rectangle rect, int captionHeight)
        {
            float borderThickness = sfForm.ContainsFocus ? sfForm.Style.Border.Width : sfForm.Style.InactiveBorder.Width;
            // The bar starts at the border on the left and spans the width less the border. Its
            // top is 4 + border, or just the border for a rounded Windows 11 top-level form.
            return new Rectangle(( int )borderThickness, ( !sfForm.AllowRoundedCorners || !sfForm.IsWindows11 || sfForm.IsMdiChild ) ? 4 + ( int )borderThickness :
              ( int )borderThickness, rect.Width - ( int )borderThickness, captionHeight);   
        }
       
        void DrawCaptionIcon(Graphics g, Rectangle rect)
        {
            // With no icon or no control box, nothing is drawn, and iconRect keeps its previous
            // value.
            if (!sfForm.ShowIcon || !sfForm.ControlBox)
                return;

            iconRect = CalculateIconRectangle(rect);

            Form mdiChild = sfForm.ActiveMdiChild;
            float borderThickness = sfForm.ContainsFocus ? sfForm.Style.Border.Width : sfForm.Style.InactiveBorder.Width;

            // For a maximized child in a container, the child's icon goes into the child bar. Its
            // position is computed after iconRect, whose size it may borrow.
            if (sfForm.IsMdiContainer && mdiChild != null && mdiChild.WindowState == FormWindowState.Maximized)
            {
                CalculateMdiIconRectangle();

                // The band behind the child icon is painted only when the style explicitly holds a
                // value for the icon back color. It runs from x = 1 to five pixels past the icon,
                // one child caption tall.
                if (sfForm.Style.MdiChild.HasValue(MdiChildStyleInfoStore.IconBackColorProperty))
                {
                    g.FillRectangle(new SolidBrush(sfForm.Style.MdiChild.IconBackColor), new Rectangle(1, sfForm.GetCaptionBarHeight() + 4 + ( int )borderThickness, mdiIconRect.Right + 5, sfForm.GetMdiCaptionBarHeight()));
                }

                // Draws the child form's Icon property, not a style image.
                g.DrawIcon(mdiChild.Icon, mdiIconRect);
            }

            if (sfForm.Style.TitleBar.HasValue(TitleBarStyleInfoStore.IconBackColorProperty))
            {
                // The band behind the main icon follows the same explicit-value rule. It reaches
                // four pixels past the icon and is as tall as the caption. Its top uses the same
                // 4-pixel or rounded-corner rule as the bar.
                g.FillRectangle(new SolidBrush(sfForm.Style.TitleBar.IconBackColor), new Rectangle(1, ( !sfForm.AllowRoundedCorners || !sfForm.IsWindows11 || sfForm.IsMdiChild ) ? ( 4 + ( int )borderThickness ) :
                  ( int )borderThickness, iconRect.Right + 4, rect.Height));
            }

            // Drawn last so it sits on top of any background band.
            g.DrawIcon(sfForm.Icon, iconRect);
        }

        Rectangle CalculateIconRectangle(Rectangle rect)
        {
            float borderThickness = sfForm.ContainsFocus ? sfForm.Style.Border.Width : sfForm.Style.InactiveBorder.Width;
            var captionHeight = sfForm.GetCaptionBarHeight();
            int yAlignment;
            if (sfForm.Style.TitleBar.IconVerticalAlignment == VisualStyles.VerticalAlignment.Center)
            {
                // Center: (caption height − icon height) / 2, plus 4 except in the rounded Windows
                // 11 case. For example, caption 31 and a 16-pixel icon give 7 + 4 = 11.
                yAlignment = ( captionHeight - sfForm.IconSize.Height ) / 2 + ( ( !sfForm.AllowRoundedCorners || !sfForm.IsWindows11 || sfForm.IsMdiChild ) ? 4 : 0 );
            }
            else if (sfForm.Style.TitleBar.IconVerticalAlignment == VisualStyles.VerticalAlignment.Bottom)
            {
                // Bottom: the icon's bottom meets the caption's bottom, raised by 4 only in the
                // rounded Windows 11 case.
                yAlignment = captionHeight - sfForm.IconSize.Height - ( ( !sfForm.AllowRoundedCorners || !sfForm.IsWindows11 || sfForm.IsMdiChild ) ? 0 : 4 );
            }
            else
            {
                // Any other vertical alignment uses a fixed top offset of 10, or 6 for a rounded
                // Windows 11 form.
                yAlignment = ( !sfForm.AllowRoundedCorners || !sfForm.IsWindows11 || sfForm.IsMdiChild ) ? 10 : 6;
            }
            // Left alignment pads 6 pixels, Center pads 10, and every other value pads 15. These
            // are fixed insets from the border, not true centering within the bar.
            int xPadding = sfForm.Style.TitleBar.IconHorizontalAlignment == HorizontalAlignment.Left ? 6 :
                            sfForm.Style.TitleBar.IconHorizontalAlignment == HorizontalAlignment.Center ? 10 : 15;

            int x = xPadding + ( int )borderThickness;
            int y = yAlignment + ( int )borderThickness;
            var width = sfForm.IconSize.Width;
            var height = sfForm.IconSize.Height;
            // Only X is DPI-scaled, and the border is included before scaling; Y, width and height
            // are used unscaled. For example, 6 + 1 = 7 at 150% becomes 10.
            rect = new Rectangle(( int )DpiAware.LogicalToDeviceUnits(x), y, width, height);
            return rect;
        }
        void CalculateMdiIconRectangle()
        {
            float borderThickness = sfForm.ContainsFocus ? sfForm.Style.Border.Width : sfForm.Style.InactiveBorder.Width;
            var captionHeight = sfForm.GetCaptionBarHeight();
            var mdiCaptionHeight = sfForm.GetMdiCaptionBarHeight();
            Form mdiChild = sfForm.ActiveMdiChild;
            // The icon is drawn one pixel smaller than the child's own IconSize. For a child that
            // is not an SfForm, it is one pixel smaller than iconRect, which DrawCaptionIcon
            // computes just before this call.
            mdiIconRect.Size = mdiChild is SfForm ? new Size(( mdiChild as SfForm ).IconSize.Width - 1, ( mdiChild as SfForm ).IconSize.Height - 1) : new Size(iconRect.Width - 1, iconRect.Height - 1);

            // Center places the icon mid-bar plus 4 pixels, and Top places it at the caption
            // height plus 4. Bottom subtracts the container's own IconSize height from the bar's
            // bottom edge.
            int yAlignment = sfForm.Style.MdiChild.IconVerticalAlignment == VisualStyles.VerticalAlignment.Center ? captionHeight + mdiCaptionHeight / 2 - mdiIconRect.Height / 2 + 4 :
                        sfForm.Style.MdiChild.IconVerticalAlignment == VisualStyles.VerticalAlignment.Bottom ? ( captionHeight + mdiCaptionHeight - sfForm.IconSize.Height ) :
                        captionHeight + 4;
            int xPadding = sfForm.Style.MdiChild.IconHorizontalAlignment == HorizontalAlignment.Left ? 6 :
                            sfForm.Style.MdiChild.IconHorizontalAlignment == HorizontalAlignment.Center ? 10 : 15;
            // Horizontal padding uses the same 6, 10 or 15 scheme as the main icon, but is not
            // DPI-scaled here.
            mdiIconRect.X = xPadding + ( int )borderThickness;
            mdiIconRect.Y = yAlignment + ( int )borderThickness;
        }
        void DrawCaptionBar(Graphics g, Rectangle rect, Color color)
        {
            var captionHeight = sfForm.GetMdiCaptionBarHeight();
            // A maximized MDI child paints no bar of its own; its container's child bar stands in
            // for it. In that case mdiCaptionRect is not updated.
            if (sfForm.IsMdiChild && sfForm.WindowState == FormWindowState.Maximized)
                return;
            SolidBrush brush = new SolidBrush(color);
            // Recorded on every bar drawn, with its top at the main caption height and its height
            // equal to the child caption height. Both calls from DrawCaption pass the same width,
            // so the second call leaves the width unchanged.
            mdiCaptionRect = new Rectangle(rect.Left, sfForm.GetCaptionBarHeight(), rect.Width, captionHeight);
            g.FillRectangle(brush, rect);
            // A one-pixel line in the style's bottom border color runs along the bar's bottom
            // edge.
            g.DrawLine(new Pen(sfForm.Style.TitleBar.BottomBorderColor), rect.Left, rect.Bottom, rect.Right, rect.Bottom);
            brush.Dispose();
        }

        void DrawCaptionText(Graphics g, Rectangle rect)
        {
            // The text area is narrowed here for the icon or caption image and every visible
            // button.
            rect = CalculateTextRectangle(rect);

            var sFormat = new StringFormat();

            // Values not matched by the cases leave the StringFormat default, which is near
            // alignment.
            switch (sfForm.Style.TitleBar.TextHorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    sFormat.Alignment = StringAlignment.Near;
                    break;
                case HorizontalAlignment.Right:
                    sFormat.Alignment = StringAlignment.Far;
                    break;
                case HorizontalAlignment.Center:
                    sFormat.Alignment = StringAlignment.Center;
                    break;
                default:
                    break;
            }

            switch (sfForm.Style.TitleBar.TextVerticalAlignment)
            {
                case VisualStyles.VerticalAlignment.Top:
                    sFormat.LineAlignment = StringAlignment.Near;
                    break;
                case VisualStyles.VerticalAlignment.Center:
                    sFormat.LineAlignment = StringAlignment.Center;
                    break;

                case VisualStyles.VerticalAlignment.Bottom:
                    sFormat.LineAlignment = StringAlignment.Far;
                    break;
                default:
                    break;
            }
            // Long titles stay on one line and end in an ellipsis.
            sFormat.Trimming = StringTrimming.EllipsisCharacter;
            sFormat.FormatFlags = StringFormatFlags.NoWrap;

            // In right-to-left mode, FormatFlags is assigned DirectionRightToLeft as its whole
            // value.
            if (sfForm.RightToLeft == RightToLeft.Yes)
                sFormat.FormatFlags = StringFormatFlags.DirectionRightToLeft;
            // There are three mutually exclusive modes: a hosted control when TitleBarTextControl
            // is set, RTF drawing when rich text is allowed, and otherwise a plain DrawString.
            if (sfForm.TitleBarTextControl != null)
            {
                // The hosted control is added to the form's controls and repositioned on every
                // paint.
                sfForm.Controls.Add(sfForm.TitleBarTextControl);
                // In the mirrored case the control is placed just past the icon width plus 15;
                // otherwise it goes at the text area's X. A top-padding offset is added only in
                // the cases the two conditions select.
                sfForm.TitleBarTextControl.Location = ( sfForm.RightToLeft == RightToLeft.Yes && sfForm.RightToLeftLayout ) ? new Point(sfForm.IconSize.Width + 15, rect.Y +
                  ( !sfForm.AllowRoundedCorners || !sfForm.IsWindows11 || !sfForm.IsMdiChild ? 0 : sfForm.Style.TitleBar.Padding.Top)) : new Point(rect.X, rect.Y +
                  (!sfForm.AllowRoundedCorners || !sfForm.IsWindows11 || sfForm.IsMdiChild ? 0 : sfForm.Style.TitleBar.Padding.Top));
                // The control can grow no larger than the text area. If it is narrower than the
                // area, its width becomes ButtonWidth; otherwise it is clipped to the area width.
                sfForm.TitleBarTextControl.MaximumSize = rect.Size;
                if (sfForm.TitleBarTextControl.Width < rect.Width)
                    sfForm.TitleBarTextControl.Width = sfForm.ButtonWidth;
                else
                    sfForm.TitleBarTextControl.Width = rect.Width;
            }
            else if (sfForm.Style.TitleBar.AllowRichText)
            {
                // Rich text is drawn only when measuring the RTF at the text area's size returns a
                // non-empty size.
                if (TextPainter.GetRichTextSize(sfForm.Text, new Size(rect.Width, rect.Height), sfForm.Style.TitleBar.Font, false, sfForm.RightToLeft) != Size.Empty)
                    DrawRichText(g, sfForm.Text, rect);
            }
            else
            {
                // Plain mode uses the title bar font and fore color with the alignment, trimming
                // and direction flags built above.
                g.DrawString(sfForm.Text, sfForm.Style.TitleBar.Font, new SolidBrush(sfForm.Style.TitleBar.ForeColor), rect, sFormat);
            }
        }
        /// <summary>
        /// Calculates the title text rectangle for the form
        /// </summary>
        /// <param name="rect">Form window client rectangel</param>
        /// <returns>updated rectangle for the title text</returns>
        Rectangle CalculateTextRectangle(Rectangle rect)
        {
            var maxbuttonWidth = sfForm.GetMaxButtonSize().Width;
            var closeButtonWidth = sfForm.GetCloseButtonSize().Width;
            var minButtonWidth = sfForm.GetMinButtonSize().Width;
            var helpButtonWidth = sfForm.GetHelpButtonSize().Width;

            // Mirrored layout fixes X at 8 and trims 5 from the width. It trims a further icon
            // width minus 10 when the icon is shown.
            if (sfForm.RightToLeftLayout && (sfForm.RightToLeft == RightToLeft.Yes))
            {
                rect.X = 8;
                rect.Width -= 5;
                if (sfForm.ShowIcon && sfForm.ControlBox)
                    rect.Width = rect.Width - (sfForm.IconSize.Width - 10);
            }
            else
            {
                // Left-to-right layout starts the text five pixels past the right end of the
                // caption image when one is set. Otherwise it moves past the icon, or starts at 11
                // logical units with no icon.
                if (sfForm.Style.TitleBar.CaptionImage != null)
                    rect.X = sfForm.Style.TitleBar.CaptionImageLocation.X + sfForm.Style.TitleBar.CaptionImage.Width + 5;
                else if (sfForm.ShowIcon && sfForm.ControlBox)
                {
                    // For example, X 21, width 774 and a 16-pixel icon give X 32 and width 753.
                    rect.X = rect.X + (sfForm.IconSize.Width - 5);
                    rect.Width = rect.Width - (sfForm.IconSize.Width + 5);
                }
                else
                    rect.X = (int)DpiAware.LogicalToDeviceUnits(11f);


            }

            // Each visible button's width is removed from the text area. With three 46-pixel
            // buttons, 753 becomes 615.
            if (sfForm.CloseButtonVisible)
                rect.Width -= closeButtonWidth;
            if (sfForm.MaximizeBox)
                rect.Width -= maxbuttonWidth;
            if (sfForm.MinimizeBox)
                rect.Width -= minButtonWidth;
            if (sfForm.HelpButton)
                rect.Width -= helpButtonWidth;
            // In mirrored layout the buttons sit on the left, so the text is also pushed right by
            // the same widths it lost.
            if (sfForm.RightToLeftLayout && (sfForm.RightToLeft == RightToLeft.Yes))
            {
                if (( sfForm.CloseButtonVisible ))
                {
                    rect.X += closeButtonWidth;
                }
                if (sfForm.MaximizeBox)
                {
                    rect.X += maxbuttonWidth;
                }
                if (sfForm.MinimizeBox)
                {
                    rect.X += minButtonWidth;
                }
                if (sfForm.HelpButton)
                {
                    rect.X += helpButtonWidth;
                }
            }
            return rect;
        }

        
        void DrawCaptionImage(Graphics g, SfForm form, int captionHeight)
        {
            // A form with no style or no caption image draws nothing.
            if (form.Style == null || form.Style.TitleBar.CaptionImage == null)
                return;

            // The image is drawn at its native size at CaptionImageLocation, moved down by
            // captionHeight: 0 for the form itself, or the caption height for a child.
            g.DrawImage(form.Style.TitleBar.CaptionImage, new Rectangle(form.Style.TitleBar.CaptionImageLocation.X, form.Style.TitleBar.CaptionImageLocation.Y + captionHeight, form.Style.TitleBar.CaptionImage.Size.Width, form.Style.TitleBar.CaptionImage.Size.Height));
        }

        void DrawRichText(Graphics graphics, string rtfText, Rectangle textRect)
        {
            // A temporary rich text control is created for each call and disposed in the finally
            // block.
            RichTextBoxExt richText = new RichTextBoxExt();
            IntPtr hdc = IntPtr.Zero;
            try
            {
                richText.WordWrap = false;
                richText.Font = sfForm.Style.TitleBar.Font;
                richText.ForeColor = sfForm.Style.TitleBar.ForeColor;
                richText.RightToLeft = sfForm.RightToLeft;

                // The device context is taken from the Graphics. While it is held, the Graphics
                // must not be used for other drawing; it is released in the finally block only if
                // it was actually obtained.
                hdc = graphics.GetHdc();
                // The title string is treated as RTF markup and loaded into the control.
                if (richText.Rtf != rtfText)
                    richText.Rtf = rtfText;

                // The title bar's horizontal alignment is applied as the paragraph alignment of
                // the loaded text.
                switch (sfForm.Style.TitleBar.TextHorizontalAlignment)
                {
                    case HorizontalAlignment.Left:
                        richText.SelectionAlignment = HorizontalAlignment.Left;
                        break;
                    case HorizontalAlignment.Right:
                        richText.SelectionAlignment = HorizontalAlignment.Right;
                        break;
                    case HorizontalAlignment.Center:
                        richText.SelectionAlignment = HorizontalAlignment.Center;
                        break;

                    default:
                        break;

                }

                var rect = new RECT();
                NativeMethods.GetWindowRect(sfForm.Handle, ref rect);
                var borderThickness = sfForm.ContainsFocus ? sfForm.Style.Border.Width : sfForm.Style.InactiveBorder.Width;
                var captionHeight = sfForm.GetCaptionBarHeight();

                // The text is nudged two pixels right of the computed area.
                textRect.X += 2;

                switch (sfForm.Style.TitleBar.TextVerticalAlignment)
                {
                    case VisualStyles.VerticalAlignment.Center:
                        // Center: half the border (the float cast to int, then integer-divided)
                        // plus (caption height − 18) / 2. For example, caption 30 and border 2
                        // give 1 + 6 = 7.
                        textRect.Y = (int)borderThickness / 2 + ((captionHeight - 18) / 2);
                        break;
                    case VisualStyles.VerticalAlignment.Bottom:
                        // Bottom: the text's top sits one font height above the caption's bottom,
                        // offset by half the border. Top alignment keeps the incoming Y.
                        textRect.Y = (int)borderThickness / 2 + captionHeight - richText.Font.Height;
                        break;
                    default:
                        break;
                }
                // The control renders its RTF straight onto the held device context within the
                // adjusted rectangle.
                richText.DrawRichText(hdc, Rectangle.Ceiling(textRect));
            }
            finally
            {
                // Releases the device context only if GetHdc succeeded, so an exception before
                // that point does not trigger a release.
                if (hdc != IntPtr.Zero)
                    graphics.ReleaseHdc();
                richText.Dispose();
            }
        }

        #endregion
    }
}

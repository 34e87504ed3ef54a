/*
 * Turns a details-mode list view of two-column key/value rows into an in-place editor. AddRow
 * gives each row's sub-items their own clones of the supplied EmbeddedControlInfo objects, kept in
 * each sub-item's Tag, and uses the row's check box as its enabled flag. A mouse-up on a checked
 * row's cell, or checking a row, stores that cell in lvSubItem and calls embedControl.
 * embedControl either moves the matching hidden editor over the cell and focuses it, or raises
 * OnNavigate or OnAction. Leaving an editor writes its value back into lvSubItem and raises
 * OnValueChanged; Enter also raises the event, and Esc first puts the cell's text back into the
 * editor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace EnhancedControlLibrary
{
    public partial class EnhancedListView : ListView
    {
        // Back End Members
        private const int WM_HSCROLL = 0x114;
        /// <summary>
        /// Scroll messages are caught in WndProc so an open editor loses focus before the cells
        /// move under it.
        /// </summary>
        private const int WM_VSCROLL = 0x115;
        private const int LVM_FIRST = 0x1000;
        /// <summary>
        /// 0x1000 + 57 = 0x1039, the native list-view message that reports which item and sub-item
        /// lie under a client point.
        /// </summary>
        private const int LVM_SUBITEMHITTEST = LVM_FIRST + 57;

        /// <summary>
        /// Hit-test flag bits that getColumnIndex checks against LVHITTESTINFO.flags.
        /// </summary>
        private const int LVHT_NOWHERE = 0x00000001;
        private const int LVHT_ONITEMICON = 0x00000002;
        private const int LVHT_ONITEMLABEL = 0x00000004;
        private const int LVHT_ONITEMSTATEICON = 0x00000008;
        /// <summary>
        /// 0x2 | 0x4 | 0x8 = 0xE, so a hit on the icon, the label or the state icon (the check box)
        /// all count as on the item.
        /// </summary>
        private const int LVHT_ONITEM = (LVHT_ONITEMICON |
                                         LVHT_ONITEMLABEL |
                                         LVHT_ONITEMSTATEICON);

        /// <summary>
        /// Sequential layout keeps the two Int32 fields in the order that the native point
        /// structure expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public Int32 x, y;
        };

        /// <summary>
        /// Mirrors the native hit-test structure field for field. The caller fills pt; the message
        /// fills flags, iItem and iSubItem.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LVHITTESTINFO
        {
            public POINT pt;
            public uint flags;
            public int iItem;
            public int iSubItem;
        };

        /// <summary>
        /// Overload that passes the hit-test structure by reference, so the results written by the
        /// native side come back in the same variable.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref LVHITTESTINFO lParam);

        /// <summary>
        /// The cell that the open editor belongs to. Every editor's KeyPress and Leave handler
        /// reads and writes it, so it must be set before embedControl runs.
        /// </summary>
        private ListViewItem.ListViewSubItem lvSubItem;
        /// <summary>
        /// Count of check notifications that EnhancedListView_ItemChecked still ignores. While it
        /// is above zero, each notification only decrements it, and no editor or user event runs.
        /// </summary>
        private int iAddingRowNotificationFilter = 0;
        /// <summary>
        /// The underlined value font and the bold name font of link and action rows, made on first
        /// use and shared by every row, so restyling creates no new fonts.
        /// </summary>
        private Font fontUnderline;
        private Font fontBold;

        /// <summary>
        /// Carries the edited cell rather than its info. Handlers read the cell's Text and can get
        /// its EmbeddedControlInfo from the cell's Tag.
        /// </summary>
        public class ValueChangedEventArgs : EventArgs
        {
            private ListViewItem.ListViewSubItem SubItem;
            public ValueChangedEventArgs(ListViewItem.ListViewSubItem inSubItem)
            {
                SubItem = inSubItem;
            }
            public ListViewItem.ListViewSubItem ChangedSubItem
            {
                get { return SubItem; }
            }
        }

        public class NavigateEventArgs : EventArgs
        {
            private ListViewItem.ListViewSubItem SubItem;
            public NavigateEventArgs(ListViewItem.ListViewSubItem inSubItem)
            {
                SubItem = inSubItem;
            }
            public ListViewItem.ListViewSubItem NavigateSubItem
            {
                get { return SubItem; }
            }
        }

        /// <summary>
        /// Carries the whole row, because a check change belongs to the row and not to one cell.
        /// </summary>
        public class UserCheckChangedEventArgs : EventArgs
        {
            private ListViewItem Item;
            public UserCheckChangedEventArgs(ListViewItem inItem)
            {
                Item = inItem;
            }
            public ListViewItem CheckChangedItem
            {
                get { return Item; }
            }
        }

        public class ActionEventArgs : EventArgs
        {
            private ListViewItem.ListViewSubItem SubItem;
            public ActionEventArgs(ListViewItem.ListViewSubItem inSubItem)
            {
                SubItem = inSubItem;
            }
            public ListViewItem.ListViewSubItem ActionSubItem
            {
                get { return SubItem; }
            }
        }

        public delegate void ValueChangedEventHandler(object Sender, ValueChangedEventArgs e);
        public delegate void NavigateEventHandler(object Sender, NavigateEventArgs e);
        public delegate void UserCheckChangedEventHandler(object Sender, UserCheckChangedEventArgs e);
        public delegate void ActionEventHandler(object Sender, ActionEventArgs  e);

        /// <summary>
        /// Backing delegates stay null until something subscribes, which is why every raise site
        /// tests them for null first.
        /// </summary>
        private ValueChangedEventHandler eValueChangedEvent = null;
        public event ValueChangedEventHandler OnValueChanged
        {
            add { eValueChangedEvent += value; }
            remove { eValueChangedEvent -= value; }
        }
        private NavigateEventHandler eNavigateEvent = null;
        public event NavigateEventHandler OnNavigate
        {
            add { eNavigateEvent += value; }
            remove { eNavigateEvent -= value; }
        }
        private UserCheckChangedEventHandler eUserCheckChangedEvent = null;
        public event UserCheckChangedEventHandler OnUserCheckChanged
        {
            add { eUserCheckChangedEvent += value; }
            remove { eUserCheckChangedEvent -= value; }
        }
        private ActionEventHandler eActionEvent = null;
        public event ActionEventHandler OnAction
        {
            add { eActionEvent += value; }
            remove { eActionEvent -= value; }
        }

        public EnhancedListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// New columns start at a fixed width of 95 pixels; FitColumnHeaderWidths can resize them
        /// afterwards.
        /// </summary>
        public void AddColumn(String sColumn)
        {
            ColumnHeader cHeader = new ColumnHeader();
            cHeader.Text = sColumn;
            cHeader.Width = 95;
            this.Columns.Add(cHeader);
        }

        /// <summary>
        /// In WinForms a width of -2 sizes a column to its header text, and the last column also
        /// fills the remaining width.
        /// </summary>
        public void FitColumnHeaderWidths()
        {
            foreach( ColumnHeader aHeader in Columns )
            {
                aHeader.Width = -2;
            }
        }

        /// <summary>
        /// sCol1 goes into sub-item 0 and sCol2 into sub-item 1. eInfo1 and eInfo2 are cloned into
        /// those cells' tags, so the row owns its own info objects.
        /// </summary>
        public void AddRow(String sCol1, String sCol2, EmbeddedControlInfo eInfo1, EmbeddedControlInfo eInfo2, Boolean bEditable)
        {
            // The row is filtered from one check notification, or two when it is editable, so
            // adding it neither opens an editor nor raises OnUserCheckChanged.
            iAddingRowNotificationFilter++;

            if(bEditable)
            {
                iAddingRowNotificationFilter++;
            }
            ListViewItem anItem = new ListViewItem(sCol1);

            anItem.SubItems.Add(sCol2);

            // A row whose either cell holds an Action info is always checked, whatever bEditable
            // says, because EnhancedListView_ItemChecked refuses to uncheck Action rows.
            if (((eInfo1 != null) && (eInfo1.Type == EmbeddedControlType.Action)) ||
                ((eInfo2 != null) && (eInfo2.Type == EmbeddedControlType.Action)))
            {
                anItem.Checked = true;
            }
            else
            {
                anItem.Checked = bEditable;
            }

            // The infos are not attached to the sub-items yet, so only the enabled or disabled
            // colouring applies here. EnhancedListView_ItemChecked reapplies the styling on every
            // check notification, filtered or not.
            updateListViewItemEnableColors(anItem);

            // Clone is a memberwise copy, so the clone still refers to the caller's Tag object.
            // SetUserCanCheck relies on that reference to find the row later.
            if (eInfo1 != null)
            {
                anItem.SubItems[0].Tag = eInfo1.Clone();
            }
            if (eInfo2 != null)
            {
                anItem.SubItems[1].Tag = eInfo2.Clone();
            }
            this.Items.Add(anItem);
            // Only the notifications that adding the row raised are swallowed; Mono raises none,
            // and a count left over would swallow the user's next check changes.
            iAddingRowNotificationFilter = 0;
        }

        /// <summary>
        /// Sets UserCanUnCheck on the infos whose Tag is the very object matchData. It returns true
        /// when any info matched. A null matchData matches infos whose Tag is null.
        /// </summary>
        public bool SetUserCanCheck(bool bState, object matchData)
        {
            bool bFound = false;
            System.Collections.IEnumerator iterator = this.Items.GetEnumerator();
            while(iterator.MoveNext())
            {
                ListViewItem anItem = iterator.Current as ListViewItem;
                foreach(ListViewItem.ListViewSubItem aSubItem in anItem.SubItems)
                {
                    EmbeddedControlInfo tInfo = aSubItem.Tag as EmbeddedControlInfo;
                    if( tInfo != null )
                    {
                        // This is reference equality on object, so an equal but separate object
                        // does not match.
                        if( tInfo.Tag == matchData )
                        {
                            tInfo.UserCanUnCheck = bState;
                            bFound = true;
                        }
                    }
                }
                // The search stops after the first row that contained a match, though every
                // matching cell in that row has already been updated.
                if (bFound == true)
                    break;
            }
            return bFound;
        }

        /// <summary>
        /// A checked row is drawn black and an unchecked one light gray. Checked two-column rows
        /// whose value cell holds a Navigate or Action info are also given link styling.
        /// </summary>
        private void updateListViewItemEnableColors(ListViewItem listViewItem)
        {
            if (listViewItem.Checked == true)
            {
                listViewItem.ForeColor = Color.Black;
                //now make it blue and underlined if the value (SubItems[1]) is has a Navigation INFO class or is an Action class item
                if( 2 == listViewItem.SubItems.Count )
                {
                    // Only rows with exactly two sub-items get link styling. The key cell is
                    // sub-item 0 and the value cell is sub-item 1.
                    ListViewItem.ListViewSubItem keysubItem = listViewItem.SubItems[0];
                    ListViewItem.ListViewSubItem valSubItem = listViewItem.SubItems[1];
                    if (null != valSubItem.Tag)
                    {
                        EmbeddedControlInfo theInfo = valSubItem.Tag as EmbeddedControlInfo;
                        if (null != theInfo)
                        {
                            if (EmbeddedControlType.Navigate == theInfo.Type)
                            {
                                // Per-cell colours and fonts only show once the row stops applying
                                // its own style to every sub-item.
                                listViewItem.UseItemStyleForSubItems = false;
                                valSubItem.ForeColor = Color.Blue;
                                // Underline is ORed into the style of the font that the first link
                                // row had.
                                if (null == fontUnderline) fontUnderline = new Font(valSubItem.Font.FontFamily, valSubItem.Font.Size, (valSubItem.Font.Style | FontStyle.Underline));
                                valSubItem.Font = fontUnderline;
                            }
                            else
                                if (EmbeddedControlType.Action == theInfo.Type)
                                {
                                    // Action rows get a bold key as well as a blue underlined
                                    // value, which sets them apart from Navigate rows.
                                    listViewItem.UseItemStyleForSubItems = false;
                                    //Make the Attribute/key Bold
                                    if (null == fontBold) fontBold = new Font(keysubItem.Font.FontFamily, keysubItem.Font.Size, (keysubItem.Font.Style | FontStyle.Bold));
                                    keysubItem.Font = fontBold;
                                    //Make the Value Blue and Underined
                                    valSubItem.ForeColor = Color.Blue;
                                    if (null == fontUnderline) fontUnderline = new Font(valSubItem.Font.FontFamily, valSubItem.Font.Size, (valSubItem.Font.Style | FontStyle.Underline));
                                    valSubItem.Font = fontUnderline;
                                }
                        }
                    }
                }
            }
            else
            {
                // Returning to the row style makes all cells light gray and hides any link
                // styling, without discarding the fonts set on the sub-items.
                listViewItem.UseItemStyleForSubItems = true;
                listViewItem.ForeColor = Color.LightGray;
            }
        }

        /// <summary>
        /// Finds the column under a client point. The native sub-item hit test is tried first, and
        /// the managed HitTest is used when that gives no answer. Returns false, with
        /// outColumnIndex at 0, when the point is on no cell.
        /// </summary>
        private Boolean getColumnIndex(int inX, int inY, out int outColumnIndex)
        {
            outColumnIndex = 0;
            bool bRC = false;

            int iHitItem = 0;

            LVHITTESTINFO myInfo = new LVHITTESTINFO();
            myInfo.pt.x = inX;
            myInfo.pt.y = inY;

            // The message returns the hit item's index, or a negative value when no item is hit.
            iHitItem = SendMessage(Handle, LVM_SUBITEMHITTEST, IntPtr.Zero, ref myInfo);

            if (iHitItem >= 0)
            {
                // A column is accepted only when the point is on some part of the item and the
                // NOWHERE bit is clear.
                if ((myInfo.flags & LVHT_ONITEM) != 0)
                {
                    if ((myInfo.flags & LVHT_NOWHERE) == 0)
                    {
                        outColumnIndex = myInfo.iSubItem;
                        bRC = true;
                    }
                }
            }
            // Mono answers the native hit test with nothing; the sub-item's index in its row is the
            // column.
            if (!bRC)
            {
                // Example: a hit on the second cell of a row gives IndexOf 1, which is the value
                // column.
                ListViewHitTestInfo hitInfo = this.HitTest(inX, inY);
                if (null != hitInfo.SubItem)
                {
                    outColumnIndex = hitInfo.Item.SubItems.IndexOf(hitInfo.SubItem);
                    bRC = true;
                }
            }
            return bRC;
        }

        /// <summary>
        /// Fits the editor rectangle to the visible part of the column. A cell scrolled partly off
        /// the left is cut to its visible width, and the width never exceeds the list view's own
        /// width.
        /// </summary>
        private Rectangle getSubItemBounds(int inColumnIndex, ListViewItem.ListViewSubItem inLvSubItem)
        {
            Rectangle retBounds = inLvSubItem.Bounds;

            // Left below zero means the cell starts off-screen. With Left -30, a column width of
            // 95 and a list width of 300, the result is X 2 and Width 65. With a column width of
            // 400 instead, the result is X 0 and Width 300.
            if (retBounds.Left < 0)
            {
                if (retBounds.Left + Columns[inColumnIndex].Width > this.Width)
                {
                    retBounds.Width = this.Width;
                    retBounds.X = 0;
                }
                else
                {
                    retBounds.Width = Columns[inColumnIndex].Width + retBounds.Left;
                    retBounds.X = 2;
                }
            }
            else
            {
                // Fully visible start: a column width of 95 in a list of width 300 gives Width 95,
                // while a column width of 500 is cut to 300.
                if (Columns[inColumnIndex].Width > this.Width)
                {
                    retBounds.Width = this.Width;
                }
                else
                {
                    retBounds.Width = Columns[inColumnIndex].Width;
                }
            }
            return retBounds;
        }

        // back end window callback
        protected override void WndProc(ref Message inMsg)
        {
            // vertical or horizontal scroll
            if ((inMsg.Msg == WM_VSCROLL) || (inMsg.Msg == WM_HSCROLL))
            {
                // Taking focus moves it off any open editor, so that editor's Leave handler writes
                // its value back and hides it before the scroll moves the cells.
                this.Focus();
            }

            base.WndProc(ref inMsg);
        }

        /// <summary>
        /// A click on a cell of a checked row opens the editor chosen by that cell's info. A cell
        /// with no info opens nothing, and neither does a row that is unchecked.
        /// </summary>
        private void EnhancedListView_MouseUp(object inSender, MouseEventArgs e)
        {
            ListViewHitTestInfo itemInfo = this.HitTest(e.X, e.Y);

            if (null != itemInfo.SubItem)
            {
                // The field changes only when this click opens an editor, so an editor that a check
                // has opened keeps its cell.
                ListViewItem.ListViewSubItem lvSubItem = itemInfo.SubItem;

                // Clicking a link or action cell does not select its row. Any other cell, with or
                // without an info, selects it.
                if ((null == lvSubItem.Tag) || ((null != lvSubItem.Tag) && (!(lvSubItem.Tag is EmbeddedNavigationInfo)) && (!(lvSubItem.Tag is EmbeddedActionInfo))))
                {
                    itemInfo.Item.Selected = true;
                }

                if ((null != itemInfo.Item) && (null != lvSubItem.Tag))
                {
                    // Unchecked rows are disabled, so clicks on them never open editors or raise
                    // navigate or action events.
                    if (true == itemInfo.Item.Checked)
                    {
                        EmbeddedControlInfo embedInfo = lvSubItem.Tag as EmbeddedControlInfo;

                        // get index from column
                        int columnIndex;
                        if (true == getColumnIndex(e.X, e.Y, out columnIndex))
                        {
                            this.lvSubItem = lvSubItem;
                            embedControl(columnIndex, embedInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The KeyPress and Leave handlers below share one pattern: Esc copies the cell's text back
        /// into the editor before hiding it, so a later write-back from Leave leaves the cell
        /// unchanged.
        /// </summary>
        private void cbEmbedDropDownList_KeyPress(object inSender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '\x1B': // esc key : dont change value
                    cbEmbedDropDownList.Text = lvSubItem.Text;
                    cbEmbedDropDownList.Visible = false;
                    break;
                // Unlike the text box, Enter writes nothing into the cell here; only the Leave
                // handler copies the combo's text into lvSubItem.
                case '\r' : // enter key
                    cbEmbedDropDownList.Visible = false;
                    if (null != eValueChangedEvent)
                    {
                        eValueChangedEvent(this, new ValueChangedEventArgs(lvSubItem));
                    }
                    break;
            }
        }

        /// <summary>
        /// The chosen text is written unformatted; only the text box, masked text box and spinner
        /// handlers pass it through format.
        /// </summary>
        private void cbEmbedDropDownList_Leave(Object Sender, EventArgs e)
        {
            lvSubItem.Text = cbEmbedDropDownList.Text;
            cbEmbedDropDownList.Visible = false;
            if (null != eValueChangedEvent)
            {
                eValueChangedEvent(this, new ValueChangedEventArgs(lvSubItem));
            }
        }

        private void cbEmbedDropDown_KeyPress(Object Sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '\x1B': // esc key : dont change value
                    cbEmbedDropDown.Text = lvSubItem.Text;
                    cbEmbedDropDown.Visible = false;
                    break;
                // As with the drop-down list, Enter only hides the combo and raises the event; the
                // typed or chosen text reaches the cell in the Leave handler.
                case '\r': // enter key
                    cbEmbedDropDown.Visible = false;
                    if (null != eValueChangedEvent)
                    {
                        eValueChangedEvent(this, new ValueChangedEventArgs(lvSubItem));
                    }
                    break;
            }
        }

        private void cbEmbedDropDown_Leave(Object Sender, EventArgs e)
        {
            lvSubItem.Text = cbEmbedDropDown.Text;
            cbEmbedDropDown.Visible = false;
            if (null != eValueChangedEvent)
            {
                eValueChangedEvent(this, new ValueChangedEventArgs(lvSubItem));
            }
        }

        private void tbEmbedTextBox_KeyPress(Object Sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '\x1B': // esc key : dont change value
                    tbEmbedTextBox.Text = lvSubItem.Text;
                    tbEmbedTextBox.Visible = false;
                    break;
                case '\r': // enter key
                    // The typed text goes through the info's format handlers before it is stored,
                    // so the cell shows the formatted value.
                    lvSubItem.Text = format(tbEmbedTextBox.Text, lvSubItem.Tag as EmbeddedControlInfo);
                    tbEmbedTextBox.Visible = false;
                    if (null != eValueChangedEvent)
                    {
                        eValueChangedEvent(this, new ValueChangedEventArgs(lvSubItem));
                    }
                    break;
            }
        }

        private void tbEmbedTextBox_Leave(object sender, EventArgs e)
        {
            lvSubItem.Text = format(tbEmbedTextBox.Text, lvSubItem.Tag as EmbeddedControlInfo);
            tbEmbedTextBox.Visible = false;
            if (null != eValueChangedEvent)
            {
                eValueChangedEvent(this, new ValueChangedEventArgs(lvSubItem));
            }
        }

        private void spEmbedUpDown_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '\x1B': // esc key : dont change value
                    spEmbedUpDown.Text = lvSubItem.Text;
                    spEmbedUpDown.Visible = false;
                    break;
                case '\r': // enter key
                    // Enter formats the spinner's numeric value back into the spinner itself; the
                    // cell gets that text in spEmbedUpDown_Leave.
                    spEmbedUpDown.Text = format( spEmbedUpDown.Value.ToString(), lvSubItem.Tag as EmbeddedControlInfo);
                    spEmbedUpDown.Visible = false;
                    if (null != eValueChangedEvent)
                    {
                        eValueChangedEvent(this, new ValueChangedEventArgs(lvSubItem));
                    }
                    break;
            }
        }

        private void spEmbedUpDown_Leave(object sender, EventArgs e)
        {
            // Example: a Value of 5 becomes "5" and is then passed to the info's format handlers.
            // The result is copied to the spinner and then to the cell.
            spEmbedUpDown.Text = format( spEmbedUpDown.Value.ToString(), lvSubItem.Tag as EmbeddedControlInfo);
            lvSubItem.Text = spEmbedUpDown.Text;
            spEmbedUpDown.Visible = false;
            if (null != eValueChangedEvent)
            {
                eValueChangedEvent(this, new ValueChangedEventArgs(lvSubItem));
            }
        }

        private void mtEmbedMaskedTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '\x1B': // esc key : dont change value
                    mtEmbedMaskedTextBox.Text = lvSubItem.Text;
                    mtEmbedMaskedTextBox.Visible = false;
                    break;
                case '\r': // enter key
                    lvSubItem.Text = format(mtEmbedMaskedTextBox.Text, lvSubItem.Tag as EmbeddedControlInfo);
                    mtEmbedMaskedTextBox.Visible = false;
                    if (null != eValueChangedEvent)
                    {
                        eValueChangedEvent(this, new ValueChangedEventArgs(lvSubItem));
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes the masked text, after formatting, back into the cell.
        /// </summary>
        private void mtEmbedMaskedTextBox_Leave(object sender, EventArgs e)
        {
            lvSubItem.Text = format(mtEmbedMaskedTextBox.Text, lvSubItem.Tag as EmbeddedControlInfo);
            mtEmbedMaskedTextBox.Visible = false;
            if (null != eValueChangedEvent)
            {
                eValueChangedEvent(this, new ValueChangedEventArgs(lvSubItem));
            }
        }

        /// <summary>
        /// The cell is left alone if no cell has been chosen yet. Otherwise the control's
        /// XMLDuration string becomes the cell text.
        /// </summary>
        private void xdEnhancedXMLDuration_Leave(object sender, EventArgs e)
        {
            if (lvSubItem != null)
            {
                lvSubItem.Text = xdEnhancedXMLDuration.XMLDuration;
                xdEnhancedXMLDuration.Visible = false;
                if (null != eValueChangedEvent)
                {
                    eValueChangedEvent(this, new ValueChangedEventArgs(lvSubItem));
                }
            }
        }

        /// <summary>
        /// Handles every check change. It restyles the row, skips the notifications counted by
        /// AddRow, keeps Action rows and rows marked UserCanUnCheck false checked, and opens the
        /// value editor when an editable row becomes checked.
        /// </summary>
        private void EnhancedListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Styling runs before the filter test, so rows being added are also coloured to match
            // their state.
            updateListViewItemEnableColors(e.Item);

            if (0 == iAddingRowNotificationFilter)
            {
                // The first sub-item holding an info is cached as the row's Tag. That is eInfo1
                // when AddRow had one, otherwise eInfo2.
                if (e.Item.Tag == null)
                {
                    foreach (ListViewItem.ListViewSubItem mySubItem in e.Item.SubItems)
                    {
                        if (mySubItem.Tag != null)
                        {
                            e.Item.Tag = mySubItem.Tag;
                            break;
                        }
                    }
                }
                EmbeddedControlInfo embedInfo = e.Item.Tag as EmbeddedControlInfo;
                // A row added without infos has no editor; its check change only reaches the user
                // event.
                //dont allow user to change the checked state if its an Action row
                if (null != embedInfo && EmbeddedControlType.Action == embedInfo.Type)
                {
                    // Unchecking an Action row is undone at once, because Action rows must stay
                    // checked.
                    e.Item.Checked = true;
                }
                else
                    if (null != embedInfo && false == embedInfo.UserCanUnCheck)
                    {
                        // A row whose info has UserCanUnCheck set to false is turned back to
                        // checked instead of being unchecked.
                        e.Item.Checked = true;
                    }
                    else
                    {
                    // Only check changes that were allowed reach subscribers. Action rows and
                    // locked rows are turned back before this point.
                    if (null != eUserCheckChangedEvent)
                    {
                        eUserCheckChangedEvent(this, new UserCheckChangedEventArgs(e.Item));
                    }
                    // Checking a row that has any info other than Navigate opens its editor at
                    // once over the value cell. A Navigate row raises no navigate event from a
                    // check.
                    if (null != embedInfo && EmbeddedControlType.Navigate != embedInfo.Type)
                    {
                        if (e.Item.Checked == true)
                        {
                            // The value cell is always sub-item 1, and lvSubItem must point at it
                            // before embedControl reads it.
                            lvSubItem = e.Item.SubItems[1];
                            embedControl(1, embedInfo);
                        }
                    }
                }
            }
            else
            {
                iAddingRowNotificationFilter--;
            }
        }

        /// <summary>
        /// Places the editor that matches embedInfo.Type over lvSubItem, fills it with the cell's
        /// text and focuses it, so that its Leave handler later commits. Navigate and Action types
        /// raise their events instead of showing an editor.
        /// </summary>
        private void embedControl(int iColumn, EmbeddedControlInfo embedInfo)
        {
            Rectangle bounds = getSubItemBounds(iColumn, lvSubItem);
            // Mono draws its item pane over every child of the list view, so the editors are shown
            // in the parent, over the cell.
            if (null != Parent)
            {
                // The cell rectangle is in list-view client coordinates. Going through screen
                // coordinates converts it to the parent's client coordinates.
                bounds.Location = Parent.PointToClient(PointToScreen(bounds.Location));
                // A WinForms control has only one parent, so adding every editor here moves each
                // one out of the list view.
                Parent.Controls.AddRange(new Control[] { tbEmbedTextBox, cbEmbedDropDown, cbEmbedDropDownList, spEmbedUpDown, mtEmbedMaskedTextBox, xdEnhancedXMLDuration, xdEnhancedXMLDateTime });
            }

            switch (embedInfo.Type)
            {
                // embed text box
                case EmbeddedControlType.TextBox:
                    // Each editor is cleared, placed, loaded with the cell's text, made visible,
                    // raised above its siblings and focused, in that order, so it shows the
                    // current value and its Leave handler fires when focus moves away.
                    tbEmbedTextBox.Clear();
                    tbEmbedTextBox.Bounds = bounds;
                    tbEmbedTextBox.Text = lvSubItem.Text;
                    tbEmbedTextBox.Visible = true;
                    tbEmbedTextBox.BringToFront();
                    tbEmbedTextBox.Focus();
                    break;

                // embed enhanced duration
                case EmbeddedControlType.XMLDuration:
                    // The duration and date-time editors are only moved, keeping their designer
                    // sizes of 133 by 180 and 186 by 260, so they can extend beyond the cell.
                    xdEnhancedXMLDuration.Clear();
                    xdEnhancedXMLDuration.Top = bounds.Top;
                    xdEnhancedXMLDuration.Left = bounds.Left;
                    xdEnhancedXMLDuration.XMLDuration = lvSubItem.Text;
                    xdEnhancedXMLDuration.Visible = true;
                    xdEnhancedXMLDuration.BringToFront();
                    xdEnhancedXMLDuration.Focus();
                    break;

                // embed enhanced XMLDateTime
                case EmbeddedControlType.XMLDateTime:
                    xdEnhancedXMLDateTime.Clear();
                    xdEnhancedXMLDateTime.Top = bounds.Top;
                    xdEnhancedXMLDateTime.Left = bounds.Left;
                    xdEnhancedXMLDateTime.XMLDateTime = lvSubItem.Text;
                    xdEnhancedXMLDateTime.Visible = true;
                    xdEnhancedXMLDateTime.BringToFront();
                    xdEnhancedXMLDateTime.Focus();
                    break;

                // embed masked text
                case EmbeddedControlType.MaskedTextBox:
                    {
                        mtEmbedMaskedTextBox.Clear();
                        mtEmbedMaskedTextBox.Bounds = bounds;
                        // The mask is taken from the row's info before the text is set, so the
                        // cell's text is entered under that mask.
                        EmbeddedMaskedTextBoxInfo embedMask = (embedInfo as EmbeddedMaskedTextBoxInfo);
                        mtEmbedMaskedTextBox.Mask = embedMask.Mask;
                        mtEmbedMaskedTextBox.Text = lvSubItem.Text;
                        mtEmbedMaskedTextBox.Visible = true;
                        mtEmbedMaskedTextBox.BringToFront();
                        mtEmbedMaskedTextBox.Focus();
                        break;
                    }

                // embed up down
                case EmbeddedControlType.IntegerTextBox:
                    {
                        EmbeddedIntegerTextBoxInfo embedUpDown = (embedInfo as EmbeddedIntegerTextBoxInfo);
                        if (embedUpDown != null)
                        {
                            // When the info is not ranged, the spinner keeps whatever Minimum and
                            // Maximum it already has.
                            if (true == embedUpDown.Ranged)
                            {
                                int iMin;
                                int iMax;

                                // The spinner takes its limits from the info's range.
                                embedUpDown.GetRange(out iMin, out iMax);
                                spEmbedUpDown.Minimum = iMin;
                                spEmbedUpDown.Maximum = iMax;
                            }
                        }

                        spEmbedUpDown.Bounds = bounds;
                        spEmbedUpDown.Text = lvSubItem.Text;
                        spEmbedUpDown.Visible = true;
                        spEmbedUpDown.BringToFront();
                        spEmbedUpDown.Focus();
                        break;
                    }

                case EmbeddedControlType.DropDown:
                    {
                        // The editable combo's options are reloaded on every open, so each row
                        // shows its own info's Options.
                        cbEmbedDropDown.Items.Clear();
                        EmbeddedDropDownInfo ddInfo = (embedInfo as EmbeddedDropDownInfo);
                        foreach (string anItem in ddInfo.Options)
                        {
                            cbEmbedDropDown.Items.Add(anItem);
                        }
                        cbEmbedDropDown.Bounds = bounds;
                        cbEmbedDropDown.Text = lvSubItem.Text;
                        cbEmbedDropDown.Visible = true;
                        cbEmbedDropDown.BringToFront();
                        cbEmbedDropDown.Focus();
                        break;
                    }
                case EmbeddedControlType.DropDownList:
                    {
                        EmbeddedDropDownListInfo ddInfo = (embedInfo as EmbeddedDropDownListInfo);
                        cbEmbedDropDownList.Items.Clear();
                        if (ddInfo.Options.Count > 0)
                        {
                            foreach (string anOption in ddInfo.Options)
                            {
                                cbEmbedDropDownList.Items.Add(anOption);
                            }
                        }
                        cbEmbedDropDownList.Bounds = bounds;
                        // Setting Text on a combo in DropDownList style selects the option whose
                        // text equals the cell's text.
                        cbEmbedDropDownList.Text = lvSubItem.Text;
                        cbEmbedDropDownList.Visible = true;
                        cbEmbedDropDownList.BringToFront();
                        cbEmbedDropDownList.Focus();
                        break;
                    }
                // Navigate and Action cells have no editor; the event receives the clicked cell
                // and its Tag identifies the target.
                case EmbeddedControlType.Navigate:
                    {
                        if (null != eNavigateEvent)
                        {
                            eNavigateEvent(this, new NavigateEventArgs(lvSubItem));
                        }
                        break;
                    }
                // Reached only from a mouse-up on a checked row, because
                // EnhancedListView_ItemChecked never opens Action rows.
                case EmbeddedControlType.Action:
                    {
                        if (null != eActionEvent)
                        {
                            eActionEvent(this, new ActionEventArgs(lvSubItem));
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// With no info, or an info with no format handlers, the text comes back unchanged. When
        /// several handlers are added, calling the multicast delegate returns only the last
        /// handler's result.
        /// </summary>
        private string format(string inString, EmbeddedControlInfo inInfo )
        {
            if( inInfo != null )
            {
                return inInfo.FormatValue(inString);
            }
            return inString;
        }

        /// <summary>
        /// Mirrors the duration handler: the XMLDateTime string becomes the cell text, but only
        /// when a cell has been chosen.
        /// </summary>
        private void xdEnhancedXMLDateTime_Leave(object sender, EventArgs e)
        {
            if (lvSubItem != null)
            {
                lvSubItem.Text = xdEnhancedXMLDateTime.XMLDateTime;
                xdEnhancedXMLDateTime.Visible = false;
                if (null != eValueChangedEvent)
                {
                    eValueChangedEvent(this, new ValueChangedEventArgs(lvSubItem));
                }
            }
        }
    }
}

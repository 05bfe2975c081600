// Part of the Team Foundation stand-in: the work item form, which shows an item's fields as text
// boxes and its attachments' names, and the information bar above it.
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace Microsoft.TeamFoundation.WorkItemTracking.Controls
{
    public class WorkItemFormControl : Control
    {
        private WorkItem m_item;
        private bool m_readOnly;
        private TableLayoutPanel m_table;

        public WorkItem Item
        {
            get { return m_item; }
            set
            {
                m_item = value;
                Controls.Clear();
                m_table = new TableLayoutPanel();
                m_table.Dock = DockStyle.Fill;
                m_table.ColumnCount = 2;
                m_table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                m_table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
                // The form gives each field one text box, in collection order, and lists the
                // attachments by name, unlike the Team Foundation form control, which lays an item
                // out by its work item type's form definition.
                foreach (Field field in m_item.Fields)
                {
                    Field shown = field;
                    TextBox box = new TextBox();
                    box.Name = field.Name;
                    box.Text = (string)field.Value;
                    box.ReadOnly = m_readOnly;
                    box.Dock = DockStyle.Fill;
                    box.TextChanged += delegate { shown.Value = box.Text; };
                    AddRow(field.Name + ":", box, SizeType.AutoSize);
                }
                ListBox attachments = new ListBox();
                attachments.Name = "Attachments";
                attachments.Dock = DockStyle.Fill;
                foreach (Attachment attachment in m_item.Attachments)
                {
                    attachments.Items.Add(attachment.Name);
                }
                AddRow("Attachments:", attachments, SizeType.Percent);
                Controls.Add(m_table);
            }
        }

        public bool ReadOnly
        {
            get { return m_readOnly; }
            set
            {
                m_readOnly = value;
                if (m_table != null)
                {
                    foreach (Control control in m_table.Controls)
                    {
                        if (control is TextBox)
                        {
                            ((TextBox)control).ReadOnly = value;
                        }
                    }
                }
            }
        }

        private void AddRow(string label, Control control, SizeType height)
        {
            Label caption = new Label();
            caption.Text = label;
            caption.AutoSize = true;
            caption.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_table.RowStyles.Add(new RowStyle(height, 100));
            m_table.Controls.Add(caption, 0, m_table.RowCount);
            m_table.Controls.Add(control, 1, m_table.RowCount);
            m_table.RowCount++;
        }
    }

    /// <summary>
    /// Shows its text, with an error mark while Icon is Error.
    /// </summary>
    public class WorkItemInformationBar : Control
    {
        private InformationBar.IconType m_icon = InformationBar.IconType.None;

        public WorkItemInformationBar()
        {
            BackColor = SystemColors.Info;
            ForeColor = SystemColors.InfoText;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public InformationBar.IconType Icon
        {
            get { return m_icon; }
            set
            {
                m_icon = value;
                Invalidate();
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return new Size(TextRenderer.MeasureText(Text, Font).Width + 24, Math.Max(Font.Height, 16) + 8);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int left = 4;
            if (m_icon == InformationBar.IconType.Error)
            {
                e.Graphics.DrawIcon(SystemIcons.Error, new Rectangle(4, (Height - 16) / 2, 16, 16));
                left = 24;
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(left, 0, Width - left, Height), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}

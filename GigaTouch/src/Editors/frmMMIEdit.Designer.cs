using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Controls;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;

namespace GigaTouch.Editors
{
	public partial class frmMMIEdit : frmGenericEdit
	{
		#region VS' autogen section

		/// <summary>
		/// Splitter RestoreExtent and the list host's width are both 225; change them together.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this.splitPreviews = new Infragistics.Win.Misc.UltraSplitter();
			this.scrListContainer = new System.Windows.Forms.Integration.ElementHost();
			this.scrList = new PreviewListElement();
			this.SuspendLayout();

			// splitPreview
			// Note: This splitter must be created before creating the element host! Otherwise it will always
			// get on top of the native controls being hosted by the element host, no matter whether you
			// set its BringTo(Front/Back), DockBack etc. properties.
			appearance1.BackColor = System.Drawing.Color.SteelBlue;
			appearance1.BackColor2 = System.Drawing.Color.MidnightBlue;
			this.splitPreviews.Appearance = appearance1;
			this.splitPreviews.BackColor = System.Drawing.Color.SteelBlue;
			this.splitPreviews.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			appearance2.BackColor = System.Drawing.Color.LightSteelBlue;
			appearance2.BackColor2 = System.Drawing.Color.Lavender;
			this.splitPreviews.ButtonAppearance = appearance2;
			this.splitPreviews.Location = new System.Drawing.Point(225, 0);
			this.splitPreviews.Name = "splitPreviews";
			this.splitPreviews.RestoreExtent = 225;
			this.splitPreviews.Size = new System.Drawing.Size(6, 480);
			this.splitPreviews.TabIndex = 1;
			this.splitPreviews.SplitterDragCompleted += new Infragistics.Win.Misc.SplitterDragCompletedEventHandler(this.splitPreviews_SplitterDragCompleted);
			this.splitPreviews.SizeChanged += new System.EventHandler(this.splitPreviews_SizeChanged);

			// scrListContainer
			this.scrListContainer.BackColor = System.Drawing.Color.MidnightBlue;
			this.scrListContainer.Dock = System.Windows.Forms.DockStyle.Left;
			this.scrListContainer.Location = new System.Drawing.Point(0, 0);
			this.scrListContainer.Name = "scrListContainer";
			this.scrListContainer.Size = new System.Drawing.Size(225, 480);
			this.scrListContainer.TabIndex = 2;
			this.scrListContainer.Text = "elementHost2";
			this.scrListContainer.Child = this.scrList;

			// frmMMIEdit
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(768, 480);
			this.Name = "frmMMIEdit";
			this.Text = "frmMMI";
			this.ResumeLayout(false);

		}
		#endregion

	}
}

/*
 * Shows a circular back/forward view history as a ring and lets the user drive it. The form owns a
 * MapViewStack of 16 slots and a StackViewCtl that draws it. Each toolbar action changes the stack
 * first. It then copies the stack's three pointers into the control, invalidates the control and
 * refreshes the labels. The menu opens SetStackDlg to resize the stack, which follows the same
 * copy-then-redraw order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CircularStackView
{
	/// <summary>
	/// Form1 的摘要说明。
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		#region 自定义变量

		/// <summary>
		/// The control holds its own copies of the length and pointers, so it only shows what was
		/// last copied from m_MapViewStack.
		/// </summary>
		private StackViewCtl m_StackView;
		private MapViewStack m_MapViewStack;

		#endregion

		#region 窗体显示控件
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lPrevCount;
		private System.Windows.Forms.Label lNextCount;
		private System.Windows.Forms.Label lIsFull;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnSetStackLength;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.Label lPointerInfo;
		private System.Windows.Forms.Label lCurrentView;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		#endregion 
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Form1()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			// Sixteen slots lies inside the 3 to 32 range of SetStackDlg's spin box, so the resize
			// dialog can be prefilled with this length.
			m_MapViewStack = new MapViewStack(16);
			m_StackView = new StackViewCtl();
			m_StackView.StackLength = m_MapViewStack.Lenth;

			m_StackView.Bounds = new Rectangle(20, 52, 350,350);
			// Setting Parent adds the control to this form, to the left of the right-anchored
			// labels.
			m_StackView.Parent = this;

		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lPrevCount = new System.Windows.Forms.Label();
			this.lNextCount = new System.Windows.Forms.Label();
			this.lIsFull = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnSetStackLength = new System.Windows.Forms.MenuItem();
			this.lPointerInfo = new System.Windows.Forms.Label();
			this.lCurrentView = new System.Windows.Forms.Label();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.toolBarButton1,
																						this.toolBarButton2,
																						this.toolBarButton5,
																						this.toolBarButton3,
																						this.toolBarButton4});
			this.toolBar1.ButtonSize = new System.Drawing.Size(42, 40);
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(696, 46);
			this.toolBar1.TabIndex = 0;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 0;
			this.toolBarButton1.Text = "prev";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 1;
			this.toolBarButton2.Text = "next";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 2;
			this.toolBarButton3.Text = "push";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.ImageIndex = 3;
			this.toolBarButton4.Text = "Clear";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(512, 72);
			this.label1.Name = "label1";
			this.label1.TabIndex = 1;
			this.label1.Text = "Prev视图数量：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Location = new System.Drawing.Point(512, 104);
			this.label2.Name = "label2";
			this.label2.TabIndex = 2;
			this.label2.Text = "Next视图数量：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label3.Location = new System.Drawing.Point(512, 136);
			this.label3.Name = "label3";
			this.label3.TabIndex = 3;
			this.label3.Text = "是否满：";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lPrevCount
			// 
			this.lPrevCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lPrevCount.Location = new System.Drawing.Point(624, 72);
			this.lPrevCount.Name = "lPrevCount";
			this.lPrevCount.Size = new System.Drawing.Size(58, 23);
			this.lPrevCount.TabIndex = 4;
			this.lPrevCount.Text = "0";
			this.lPrevCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lNextCount
			// 
			this.lNextCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lNextCount.Location = new System.Drawing.Point(624, 104);
			this.lNextCount.Name = "lNextCount";
			this.lNextCount.Size = new System.Drawing.Size(58, 23);
			this.lNextCount.TabIndex = 5;
			this.lNextCount.Text = "0";
			this.lNextCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lIsFull
			// 
			this.lIsFull.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lIsFull.Location = new System.Drawing.Point(624, 136);
			this.lIsFull.Name = "lIsFull";
			this.lIsFull.Size = new System.Drawing.Size(58, 23);
			this.lIsFull.TabIndex = 6;
			this.lIsFull.Text = "否";
			this.lIsFull.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnSetStackLength});
			this.menuItem1.Text = "设置";
			// 
			// mnSetStackLength
			// 
			this.mnSetStackLength.Index = 0;
			this.mnSetStackLength.Text = "重设堆栈深度";
			this.mnSetStackLength.Click += new System.EventHandler(this.mnSetStackLength_Click);
			// 
			// lPointerInfo
			// 
			this.lPointerInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lPointerInfo.Location = new System.Drawing.Point(480, 280);
			this.lPointerInfo.Name = "lPointerInfo";
			this.lPointerInfo.Size = new System.Drawing.Size(208, 16);
			this.lPointerInfo.TabIndex = 7;
			this.lPointerInfo.Text = "Top: -1 Current: -1 Bottom: 0";
			this.lPointerInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lCurrentView
			// 
			this.lCurrentView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lCurrentView.Location = new System.Drawing.Point(480, 304);
			this.lCurrentView.Name = "lCurrentView";
			this.lCurrentView.Size = new System.Drawing.Size(208, 16);
			this.lCurrentView.TabIndex = 8;
			this.lCurrentView.Text = "CurrentView: null";
			this.lCurrentView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButton5.Text = "分隔";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(696, 489);
			this.Controls.Add(this.lCurrentView);
			this.Controls.Add(this.lPointerInfo);
			this.Controls.Add(this.lIsFull);
			this.Controls.Add(this.lNextCount);
			this.Controls.Add(this.lPrevCount);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.toolBar1);
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "环形堆栈view";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		/// <summary>
		/// Reads everything from the stack, so it is valid after any change; CurrentView is Empty
		/// while pCurrent is -1, which shows as null.
		/// </summary>
		private void UpdateLables()
		{
			lPrevCount.Text = m_MapViewStack.PreviousViewsCount.ToString();
			lNextCount.Text = m_MapViewStack.NextViewsCount.ToString();
			lIsFull.Text = (m_MapViewStack.IsFull ? "是":"否");
			
			lPointerInfo.Text = string.Format("Top: {0}  Current: {1}  Bottom: {2}",
				m_MapViewStack.pTop, m_MapViewStack.pCurrent , m_MapViewStack.pBottom);

			MapView mv = m_MapViewStack.CurrentView;
			if(mv.IsEmpty)
				lCurrentView.Text = "CurrentView: null";
			else
				lCurrentView.Text = "CurrentView: dx=" + mv.OffsetX.ToString();
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// offsety and zoom keep these values for Push; offsetx is read only in the cases that
			// assign it.
			double offsetx,offsety=0,zoom=1;
			// The index follows the AddRange order, where the separator is at 2, so Push is 3 and
			// Clear is 4.
			switch(toolBar1.Buttons.IndexOf(e.Button))
			{
				case 0:// Prev
					// Returns without redrawing when the cursor is already at bottom or the stack
					// is empty.
					if(!m_MapViewStack.GetPreviousView(out offsetx, out offsety, out zoom))
						return;
					break;
				case 1: // Next
					if(!m_MapViewStack.GetNextView(out offsetx, out offsety, out zoom))
						return;
					break;
				case 2: // 分隔
					break;
				case 3: // Push
					// The pushed dx is the slot the view will land in: with pCurrent 15 of 16 it
					// wraps to 0, so the CurrentView label shows that slot number.
					offsetx = m_MapViewStack.MoveRight(m_MapViewStack.pCurrent);
					m_MapViewStack.Push(offsetx,offsety,zoom);
					break;
				case 4: // Clear
					// An empty stack needs no clear or redraw.
					if(m_MapViewStack.pTop<0)
						return;
					m_MapViewStack.Clear();
					break;
				default:
					break;
			}
			// These copies must be made before UpdateView, or the control paints stale positions.
			m_StackView.pBottom = m_MapViewStack.pBottom;
			m_StackView.pCurrent = m_MapViewStack.pCurrent;
			m_StackView.pTop = m_MapViewStack.pTop;
			m_StackView.UpdateView();
			UpdateLables();
		}

		private void mnSetStackLength_Click(object sender, System.EventArgs e)
		{
			SetStackDlg dlg = new SetStackDlg();
			dlg.StackLength = m_MapViewStack.Lenth;
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				int length = dlg.StackLength;
				// SetLength repacks the views and moves every pointer, so the length and all three
				// pointers are copied again.
				m_MapViewStack.SetLength(length);
				m_StackView.StackLength = m_MapViewStack.Lenth;
				m_StackView.pBottom = m_MapViewStack.pBottom;
				m_StackView.pCurrent = m_MapViewStack.pCurrent;
				m_StackView.pTop = m_MapViewStack.pTop;
				m_StackView.UpdateView();
				UpdateLables();
			}
			// Disposed whether OK or Cancel was chosen.
			dlg.Dispose();
		}



	}
}

/*
 * Paints a circular stack as a numbered ring of StackLength equal sectors. The owner sets the
 * length and the bottom, current and top indices, then calls UpdateView to repaint. Each paint
 * draws the ring, fills the current slot's sector blue and shades an inner band from bottom round
 * to top. It then adds a red B arrow inside the ring and a blue T arrow outside it. All geometry
 * is measured from the control's centre, with angles clockwise from the x axis.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CircularStackView
{
	/// <summary>
	/// StackViewCtl 的摘要说明。
	/// </summary>
	public class StackViewCtl : System.Windows.Forms.UserControl
	{
		#region 外部绘图用变量
		/// <summary>
		/// Set by the owner; changing them does not repaint until UpdateView is called.
		/// </summary>
		private int m_StackLength = 16;
		private int m_top = -1;
		private int m_current = -1;
		private int m_bottom = 0;
		#endregion
	
		/// <summary>
		/// The ring's inset from the edge, then its width: in a 350-pixel control the ring runs
		/// from radius 135 in to 105.
		/// </summary>
		private int m_inflat1 = 40;
		private int m_inflat2 = 30;


		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public StackViewCtl()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();

			// Double buffering with all painting in WM_PAINT avoids a separate background erase on
			// each Invalidate.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer ,true);
			this.UpdateStyles();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// StackViewCtl
			// 
			this.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
			this.Name = "StackViewCtl";
			this.Size = new System.Drawing.Size(256, 256);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.StackViewCtl_Paint);
		}
		#endregion

		private void DrawBkGnd(Graphics g)
		{
			g.FillRectangle(Brushes.White, this.ClientRectangle);
			Rectangle r = this.ClientRectangle;
			r.Inflate(-m_inflat1, -m_inflat1);
			g.DrawEllipse(Pens.Black, r);
			// Sector i spans angle*i to angle*(i+1) degrees; GDI+ angles and Cos/Sin with y
			// pointing down both turn clockwise, so pies and labels agree.
			float angle = 360f/m_StackLength;
			float startangle;
			double radio = angle*Math.PI/180.0;
			double textangle;
			// Numbers sit 15 pixels inside the outer edge, mid-ring; the -6 moves the text box's
			// corner so the text sits near that point.
			int textoffsetx = r.Width/2-15;
			int textoffsety = r.Height/2-15;
			int ox = this.Width/2;
			int oy = this.Height/2;
			float x,y;
			for(int i=0; i<m_StackLength; i++)
			{
				startangle = angle*i;
				g.DrawPie(Pens.Black, r, startangle, angle);
				textangle = radio*(i+0.5);
				x = (float)(ox + textoffsetx*Math.Cos(textangle))-6;
				y = (float)(oy + textoffsety*Math.Sin(textangle))-6;
				g.DrawString(i.ToString(),Font, Brushes.Black,x,y);
			}
			// Filling the inner disk white turns the pies into a ring 30 pixels wide.
			r.Inflate(-m_inflat2,-m_inflat2);
			g.FillEllipse(Brushes.White, r);
			g.DrawEllipse(Pens.Black, r);
		

		}

		/// <summary>
		/// With direction &gt;= 0 the line lies inside the inner circle with its head at the outer
		/// end, pointing at the ring; otherwise it lies outside the ring with its head at the inner
		/// end, pointing in. The label sits 9 pixels beyond the tail.
		/// </summary>
		private void DrawPointer(Graphics g,string pointerName, int index,int direction,Color color)
		{
			if(index<0 || index>m_StackLength)
				return;
			// Middle of sector index, in radians.
			double angle=2*Math.PI/m_StackLength*(index+0.5);
			int ox = this.Width/2;
			int oy = this.Height/2;
			int sx,sy,sx1,sy1,lineleft,lineright;
			int arrowx1,arrowy1,arrowx2,arrowy2;
			int textleft,texttop;
			Pen pen;
			SolidBrush brush;
			double anglel,angler;

			if(direction>=0)
			{
				lineleft = this.Width/2-m_inflat1-m_inflat2-20;
				lineright= this.Width/2-m_inflat1-m_inflat2;
			
				textleft = ox + (int)((lineleft-9)*Math.Cos(angle));
				texttop  = oy + (int)((lineleft-9)*Math.Sin(angle));

			}
			else
			{
				lineleft = this.Width/2-m_inflat1;
				lineright= this.Width/2-20;	

				textleft = ox + (int)((lineright+9)*Math.Cos(angle));
				texttop  = oy + (int)((lineright+9)*Math.Sin(angle));

			}
			sx = ox + (int)(lineleft*Math.Cos(angle));
			sy = oy + (int)(lineleft*Math.Sin(angle));
			sx1= ox + (int)(lineright*Math.Cos(angle));
			sy1= oy + (int)(lineright*Math.Sin(angle));
			
			pen = new Pen(color,2);
			brush = new SolidBrush(color);
			g.DrawLine(pen,sx,sy,sx1,sy1);
			
			if(direction>=0)
			{
				// Barbs at 150 and 210 degrees from the outward direction lean back toward the
				// centre, so the head points outward.
				anglel = angle + (150.0/180.0)*Math.PI;
				angler = angle + (210.0/180.0)*Math.PI;
				
				arrowx1 = sx1 + (int)(8.0*Math.Cos(anglel));
				arrowy1 = sy1 + (int)(8.0*Math.Sin(anglel));
				arrowx2 = sx1 + (int)(8.0*Math.Cos(angler));
				arrowy2 = sy1 + (int)(8.0*Math.Sin(angler));

				g.DrawLine(pen,sx1,sy1,arrowx1,arrowy1);
				g.DrawLine(pen,sx1,sy1,arrowx2,arrowy2);
				
			}
			else
			{
				// At the inner tip, barbs at plus and minus 30 degrees lean outward, so the head
				// points toward the centre.
				anglel = angle - (30.0/180.0)*Math.PI;
				angler = angle + (30.0/180.0)*Math.PI;
				
				arrowx1 = sx + (int)(8.0*Math.Cos(anglel));
				arrowy1 = sy + (int)(8.0*Math.Sin(anglel));
				arrowx2 = sx + (int)(8.0*Math.Cos(angler));
				arrowy2 = sy + (int)(8.0*Math.Sin(angler));
				
				g.DrawLine(pen,sx,sy,arrowx1,arrowy1);
				g.DrawLine(pen,sx,sy,arrowx2,arrowy2);
			}
			g.DrawString(pointerName,Font, brush,textleft,texttop);

			brush.Dispose();
			pen.Dispose();
		}

		/// <summary>
		/// Fills the sector blue, then whites out its part inside the inner circle, leaving only
		/// the ring segment blue; the index is redrawn in white. It must run after DrawBkGnd, which
		/// paints the whole ring.
		/// </summary>
		private void DrawCurrentPie(Graphics g,int index)
		{
			if(index<0 || index>= m_StackLength)
				return;
			Rectangle r = this.ClientRectangle;
			r.Inflate(-m_inflat1, -m_inflat1);
			int sizex = r.Width/2-15;
			float angle =  360f/m_StackLength;
			double radio = (2*Math.PI)/m_StackLength*(index+0.5);

			//画粗点的边框
			g.FillPie(Brushes.Blue, r, angle*index, angle);
			
			r.Inflate(-m_inflat2,-m_inflat2);
			g.FillPie(Brushes.White, r, angle*index, angle);
			
			int ox = this.Width/2;
			int oy = this.Height/2;
			
			float x = (float)(ox + sizex*Math.Cos(radio))-6;
			float y = (float)(oy + sizex*Math.Sin(radio))-6;
			g.DrawString(index.ToString(),Font, Brushes.White,x,y);

		}

		/// <summary>
		/// count is top minus bottom with wraparound: 16 slots, bottom 1 and top 0 give 15. The
		/// sweep of count + 0.5 sectors ends mid-sector at top, where a 16-pixel dot rounds the
		/// end. At 350 pixels the band spans radius 101 to 85 and the dot centre sits at 93, so the
		/// dot fits the band exactly.
		/// </summary>
		private void DrawPieQueues(Graphics g)
		{
			if(m_top<0)
				return;
			Rectangle r = this.ClientRectangle;
			int margin = m_inflat1+m_inflat2+4;
			r.Inflate(-margin, -margin);

			int count = (m_top>=m_bottom?m_top-m_bottom:m_top-m_bottom+m_StackLength);

			float angle = 360f/m_StackLength;
			g.FillPie(Brushes.LightSteelBlue, r, angle*m_bottom, angle*(count+.5f));

			double radio = (2*Math.PI)/m_StackLength*(m_top+0.5);
			int topsize = 16;
			float valuesize = r.Width/2-topsize/2;
			float locx = this.Width/2+(float)(valuesize*Math.Cos(radio));
			float locy = this.Height/2+(float)(valuesize*Math.Sin(radio));
			g.FillEllipse(Brushes.LightSteelBlue,locx-topsize/2,locy-topsize/2,topsize,topsize);
			
			r.Inflate(-topsize,-topsize);
			g.FillEllipse(Brushes.White,r);
		}
		public int pBottom
		{
			get
			{
				return m_bottom;
			}
			set
			{
				m_bottom = value;
			}
		}
		public int pCurrent
		{
			get
			{
				return m_current;
			}
			set
			{
				m_current = value;
			}
		}
		public int pTop
		{
			get
			{
				return m_top;
			}
			set
			{
				m_top = value;
			}
		}
		public int StackLength
		{
			get
			{
				return m_StackLength;
			}
			set
			{
				m_StackLength = value;
			}
		}

		/// <summary>
		/// Only invalidates; the actual drawing happens later in StackViewCtl_Paint.
		/// </summary>
		public void UpdateView()
		{
			this.Invalidate();
		}

		/// <summary>
		/// Order matters: background first, then the current sector over the ring, the band, the B
		/// and T arrows, and the 1-pixel border last.
		/// </summary>
		private void StackViewCtl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			DrawBkGnd(e.Graphics);
			DrawCurrentPie(e.Graphics,m_current);
			DrawPieQueues(e.Graphics);
			DrawPointer(e.Graphics,"B",m_bottom,1,Color.Red);
			DrawPointer(e.Graphics,"T",m_top,-1,Color.Blue);
			e.Graphics.DrawRectangle(Pens.Black, 0,0,this.Width-1,this.Height-1);
		
		}
	}
}

/*
 * Tests Form1 end to end: each test pushes and browses views through the toolbar, or resizes the
 * stack through the settings dialog. It then compares the form's labels, the StackViewCtl's
 * pointers or the ring it draws against expected values. Buttons are clicked through ToolBar's
 * protected OnButtonClick, and the modal dialog is answered by a timer. Parallel test runs are
 * switched off for the assembly, because the tests open real forms and search
 * Application.OpenForms.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CircularStackView.Tests
{
	public class Form1Tests : IDisposable
	{
		/// <summary>
		/// Indexes into ToolBar.Buttons that Click uses; no test here clicks button 2.
		/// </summary>
		private const int Prev = 0, Next = 1, Push = 3, Clear = 4;
		private readonly Form1 m_form = new Form1();

		/// <summary>
		/// xUnit creates a new instance for each test, so every test starts from a freshly shown
		/// form, and Dispose closes it afterwards.
		/// </summary>
		public Form1Tests()
		{
			m_form.Show();
		}

		public void Dispose()
		{
			m_form.Dispose();
		}

		private ToolBar ToolBar
		{
			get { return m_form.Controls.OfType<ToolBar>().Single(); }
		}

		private StackViewCtl Ring
		{
			get { return m_form.Controls.OfType<StackViewCtl>().Single(); }
		}

		private void Click(int button, int times = 1)
		{
			// Invoking the protected OnButtonClick raises the toolbar's ButtonClick event as a
			// real click would, without moving the mouse.
			MethodInfo onClick = typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance);
			for(int i=0; i<times; i++)
				onClick.Invoke(ToolBar, new object[]{ new ToolBarButtonClickEventArgs(ToolBar.Buttons[button]) });
		}

		// Prev, Next, 是否满, pointers and current view, as the labels show them.
		private string[] Labels()
		{
			// The order here must match the order of the values Shown builds.
			return new string[]{ "lPrevCount", "lNextCount", "lIsFull", "lPointerInfo", "lCurrentView" }
				.Select(name => m_form.Controls[name].Text).ToArray();
		}

		private static string[] Shown(int prev, int next, string full, int top, int current, int bottom, string view)
		{
			return new string[]{ prev.ToString(), next.ToString(), full,
				string.Format("Top: {0}  Current: {1}  Bottom: {2}", top, current, bottom), "CurrentView: " + view };
		}

		// Opens 设置 > 重设堆栈深度, sets the length and answers with the named button; returns the length shown.
		private int SetStackLength(int length, string button)
		{
			int shown = 0;
			SetStackDlg shownDlg = null;
			// The menu click below does not return while the dialog is open, so this timer ticks
			// inside it. It waits until the dialog appears, stops itself so it acts once, records
			// the length the dialog first shows, sets the new one and presses the button.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				SetStackDlg dlg = Application.OpenForms.OfType<SetStackDlg>().FirstOrDefault();
				if(dlg == null)
					return;
				timer.Stop();
				shownDlg = dlg;
				shown = dlg.StackLength;
				dlg.StackLength = length;
				((Button)dlg.Controls[button]).PerformClick();
			};
			timer.Start();
			m_form.Menu.MenuItems[0].MenuItems[0].PerformClick();
			timer.Dispose();
			// Both OK and Cancel must close the dialog and leave it disposed.
			Assert.True(shownDlg.IsDisposed);
			return shown;
		}

		[Fact]
		public void StartShowsAnEmptyRingOf16()
		{
			Assert.Equal("环形堆栈view", m_form.Text);
			Assert.Equal(4, ToolBar.ImageList.Images.Count);
			Assert.Equal(16, Ring.StackLength);
			// The pointer label, index 3, is left out of the comparison.
			Assert.Equal(new string[]{ "0", "0", "否", "CurrentView: null" }, Labels().Where((t, i) => i != 3));
		}

		[Fact]
		public void PushAddsViewsAndDropsTheOldestWhenFull()
		{
			Click(Push, 3);
			Assert.Equal(Shown(2, 0, "否", 2, 2, 0, "dx=2"), Labels());
			// With 16 slots, 16 pushes fill the ring: top 15 and bottom 0.
			Click(Push, 13);
			Assert.Equal(Shown(15, 0, "是", 15, 15, 0, "dx=15"), Labels());
			Click(Push);
			// The 17th push wraps top to slot 0 and moves bottom to 1, dropping the oldest view,
			// so the ring stays full with 15 views behind the current one.
			Assert.Equal(Shown(15, 0, "是", 0, 0, 1, "dx=0"), Labels());
			Assert.Equal(new int[]{ 0, 0, 1 }, new int[]{ Ring.pTop, Ring.pCurrent, Ring.pBottom });
		}

		[Fact]
		public void PrevStepsBackUntilTheBottom()
		{
			Click(Push, 3);
			Click(Prev);
			Assert.Equal(Shown(1, 1, "否", 2, 1, 0, "dx=1"), Labels());
			// Only one of these steps moves, to the bottom at 0; the second leaves the labels
			// unchanged.
			Click(Prev, 2);
			Assert.Equal(Shown(0, 2, "否", 2, 0, 0, "dx=0"), Labels());
		}

		[Fact]
		public void NextStepsForwardUntilTheTopAndPushDropsTheViewsAhead()
		{
			Click(Push, 3);
			Click(Prev, 2);
			Click(Next);
			Assert.Equal(Shown(1, 1, "否", 2, 1, 0, "dx=1"), Labels());
			Click(Next, 2);
			Assert.Equal(Shown(2, 0, "否", 2, 2, 0, "dx=2"), Labels());
			Click(Prev, 2);
			// Pushing from slot 0 puts the new view at slot 1, which becomes top, and drops both
			// views that were ahead.
			Click(Push);
			Assert.Equal(Shown(1, 0, "否", 1, 1, 0, "dx=1"), Labels());
		}

		[Fact]
		public void ClearEmptiesTheStack()
		{
			Click(Push, 2);
			Click(Clear);
			string[] empty = Shown(0, 0, "否", -1, -1, 0, "null");
			Assert.Equal(empty, Labels());
			Assert.Equal(-1, Ring.pTop);
			// Clearing an empty stack gives the same labels.
			Click(Clear);
			Assert.Equal(empty, Labels());
		}

		[Fact]
		public void SetStackLengthRebuildsTheRing()
		{
			Click(Push, 6);
			Click(Prev, 2);
			// Six views with current at slot 3 and two ahead shrink to four slots. The two views
			// ahead, the current one and one behind it are kept, and the current view dx=3 lands
			// in slot 0.
			Assert.Equal(16, SetStackLength(4, "btOk"));
			Assert.Equal(4, Ring.StackLength);
			Assert.Equal(Shown(1, 2, "是", 2, 0, 3, "dx=3"), Labels());
			Assert.Equal(new int[]{ 2, 0, 3 }, new int[]{ Ring.pTop, Ring.pCurrent, Ring.pBottom });

			// Cancel leaves the length and the views as they were.
			Assert.Equal(4, SetStackLength(8, "btCancel"));
			Assert.Equal(4, Ring.StackLength);
			Assert.Equal(Shown(1, 2, "是", 2, 0, 3, "dx=3"), Labels());
		}

		[Fact]
		public void RingShowsTheCurrentSlotAndTheBand()
		{
			Click(Push, 3);
			Click(Prev);
			Bitmap bmp = new Bitmap(Ring.Width, Ring.Height);
			Ring.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
			// radius 130 lies in the ring of slots, 93 in the band inside it.
			Func<int, int, int> at = (slot, radius) =>
			{
				// A quarter of the way into the slot's arc of 2π/16. Screen y grows downward, so
				// the slots go clockwise.
				double angle = 2*Math.PI/16*(slot+0.25);
				return bmp.GetPixel(Ring.Width/2 + (int)(radius*Math.Cos(angle)), Ring.Height/2 + (int)(radius*Math.Sin(angle))).ToArgb();
			};
			// Slot 1 is the current one after stepping back from top 2.
			Assert.Equal(Color.Blue.ToArgb(), at(1, 130));
			Assert.Equal(Color.White.ToArgb(), at(2, 130));
			// The band covers slots 0 to 2, from bottom to top, but not the empty slot 8.
			Assert.Equal(Color.LightSteelBlue.ToArgb(), at(0, 93));
			Assert.Equal(Color.LightSteelBlue.ToArgb(), at(2, 93));
			Assert.Equal(Color.White.ToArgb(), at(8, 93));
		}
	}
}

/*
 * Tests MapViewStack directly: moving back and forward through pushed views, index wrapping, the
 * counts, and the pointers after the ring is resized. Pushed fills a stack, and Previous steps
 * back once, asserting that the step succeeded. Expected slots are traced by hand for each case.
 */
using Xunit;

namespace CircularStackView.Tests
{
	public class MapViewStackTests
	{
		private static MapViewStack Pushed(int length, int count)
		{
			MapViewStack stack = new MapViewStack(length);
			for(int i=0; i<count; i++)
				stack.Push(new MapView(i, i*10, i+0.5));
			return stack;
		}

		private static double Previous(MapViewStack stack)
		{
			MapView mv;
			Assert.True(stack.GetPreviousView(out mv));
			return mv.OffsetX;
		}

		[Fact]
		public void ViewHistoryReturnsEachViewAndStopsAtTheEnds()
		{
			MapViewStack stack = new MapViewStack(4);
			MapView mv;
			Assert.False(stack.GetPreviousView(out mv));
			Assert.False(stack.GetNextView(out mv));
			Assert.True(stack.CurrentView.IsEmpty);

			stack = Pushed(4, 3);
			Assert.Equal(2, stack.CurrentView.OffsetX);
			// The view returned is the new current one, view 1, not the one left behind.
			Assert.True(stack.GetPreviousView(out mv));
			Assert.Equal(new MapView(1, 10, 1.5), mv);
			Assert.Equal(0, Previous(stack));
			// At the bottom the step fails and the current view stays at 0.
			Assert.False(stack.GetPreviousView(out mv));
			Assert.Equal(0, stack.CurrentView.OffsetX);
			Assert.True(stack.GetNextView(out mv));
			Assert.True(stack.GetNextView(out mv));
			Assert.Equal(new MapView(2, 20, 2.5), mv);
			// At the top the step fails and pCurrent stays at 2.
			Assert.False(stack.GetNextView(out mv));
			Assert.Equal(2, stack.pCurrent);
		}

		[Fact]
		public void MoveRightAndMoveLeftWrap()
		{
			MapViewStack stack = new MapViewStack();
			// The default length is 8, as these results show: index 7 wraps to 0, and 0 wraps back
			// to 7.
			Assert.Equal(0, stack.MoveRight(7));
			Assert.Equal(0, stack.MoveRight(-1));
			Assert.Equal(4, stack.MoveRight(3));
			Assert.Equal(7, stack.MoveLeft(0));
			Assert.Equal(7, stack.MoveLeft(-5));
			Assert.Equal(2, stack.MoveLeft(3));
		}

		[Fact]
		public void CountsAndIsFullAcrossTheWrap()
		{
			// 6 pushes into 4 slots: bottom 2, top and current 1.
			MapViewStack stack = Pushed(4, 6);
			Assert.Equal(2, stack.pBottom);
			Assert.True(stack.IsFull);
			// Four views with current at top: three behind, none ahead.
			Assert.Equal(3, stack.PreviousViewsCount);
			Assert.Equal(0, stack.NextViewsCount);
			Previous(stack);
			Previous(stack);
			// Two steps back from slot 1 wrap through 0 to slot 3.
			Assert.Equal(3, stack.pCurrent);
			Assert.Equal(1, stack.PreviousViewsCount);
			Assert.Equal(2, stack.NextViewsCount);
			stack.Push(9, 0, 1);
			// The push goes to the slot after current, wrapping to 0 and dropping the two views
			// ahead. Only slots 2, 3 and 0 are then in use, so the stack is not full.
			Assert.Equal(0, stack.pTop);
			Assert.False(stack.IsFull);
		}

		[Fact]
		public void SetLengthShrinksKeepingNextViewsFirst()
		{
			// 8 to 4 slots with 5 back and 1 forward.
			MapViewStack stack = Pushed(8, 7);
			Previous(stack);
			stack.SetLength(4);
			Assert.Equal(4, stack.Lenth);
			// The new ring holds, from slot 0, views 5, 6, 3 and 4, so only two steps back remain.
			Assert.Equal(new int[]{1, 0, 2}, new int[]{stack.pTop, stack.pCurrent, stack.pBottom});
			Assert.Equal(5, stack.CurrentView.OffsetX);
			Assert.Equal(4, Previous(stack));
			Assert.Equal(3, Previous(stack));
			Assert.Equal(3, stack.NextViewsCount);
			MapView mv;
			Assert.False(stack.GetPreviousView(out mv));
		}

		[Fact]
		public void SetLengthGrowsKeepingEveryView()
		{
			MapViewStack stack = Pushed(4, 6);
			stack.SetLength(6);
			// Views 2 to 5 move to slots 3, 4, 5 and 0. This leaves 4 of 6 slots in use.
			Assert.Equal(new int[]{0, 0, 3}, new int[]{stack.pTop, stack.pCurrent, stack.pBottom});
			Assert.Equal(5, stack.CurrentView.OffsetX);
			Assert.Equal(4, Previous(stack));
			Assert.Equal(3, Previous(stack));
			Assert.Equal(2, Previous(stack));
			Assert.False(stack.IsFull);
		}

		[Fact]
		public void SetLengthOnAnEmptyStackAndIgnoredLengths()
		{
			MapViewStack stack = new MapViewStack(4);
			stack.SetLength(5);
			Assert.Equal(5, stack.Lenth);
			// An empty stack takes the new length and keeps the empty pointers -1, -1 and 0.
			Assert.Equal(new int[]{-1, -1, 0}, new int[]{stack.pTop, stack.pCurrent, stack.pBottom});

			stack = Pushed(4, 3);
			stack.SetLength(4);
			// The same length, zero and a negative length all leave both the length and the
			// pointers unchanged.
			stack.SetLength(0);
			stack.SetLength(-2);
			Assert.Equal(4, stack.Lenth);
			Assert.Equal(new int[]{2, 2, 0}, new int[]{stack.pTop, stack.pCurrent, stack.pBottom});
		}
	}
}

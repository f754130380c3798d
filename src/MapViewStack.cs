/*
 * Keeps a fixed-size ring of map views (offsets and zoom) as a back/forward history. Three indices
 * share the ring: m_bottom is the oldest reachable view, m_current the one shown, and m_top the
 * newest, with -1 in current and top meaning empty. Push writes after the current slot, drops any
 * views ahead of it and, once the ring wraps onto bottom, overwrites the oldest. The Get methods
 * step current between bottom and top. SetLength repacks the views into a new array.
 */
using System;

namespace CircularStackView
{
	/// <summary>
	/// MapView 的摘要说明。
	/// </summary>
	public struct MapView
	{
		public double OffsetX;
		public double OffsetY;
		public double Zoom;
		/// <summary>
		/// Only Empty sets this; array entries and constructed views read as not empty.
		/// </summary>
		private bool b_IsEmpty;

		public MapView(double offsetx, double offsety, double zoom)
		{
			OffsetX = offsetx;
			OffsetY = offsety;
			Zoom = zoom;
			b_IsEmpty = false;
		}
		public bool IsEmpty
		{
			get
			{
				return b_IsEmpty;
			}
		}
		public static MapView Empty
		{
			get
			{
				return new MapView(0, 0, 1){b_IsEmpty = true};
			}
		}
		public static MapView Default
		{
			get
			{
				return new MapView(0, 0, 1);
			}
		}
	}
	/// <summary>
	/// MapViewStack 的摘要说明。
	/// </summary>
	public class MapViewStack
	{
		private MapView[] m_views;

		private int m_current = -1;
		private int m_bottom = 0;
		private int m_top = -1;
		public MapViewStack()
		{
			m_views = new MapView[8];
		}
		public MapViewStack(int stacklength)
		{
			m_views = new MapView[stacklength];
		}
		public int pBottom{ get{ return m_bottom;}}
		public int pCurrent{ get{ return m_current;}}
		public int pTop{ get{ return m_top;}}

		public MapView CurrentView
		{
			get
			{
				if(m_current<0 || m_current>Lenth-1)
					return MapView.Empty;
				else
					return m_views[m_current];
			}
		}
		/// <summary>
		/// Wraps past the end to 0; -1 also gives 0, which is how the first Push lands in slot 0.
		/// </summary>
		public int MoveRight(int p)
		{
			int newp = p+1;
			if(newp>m_views.Length-1 || newp<0)
				newp = 0;
			return newp;
		}

		public int MoveLeft(int p)
		{
			int newp = p - 1;
			if(newp<0 || newp>m_views.Length-1)
				newp = m_views.Length-1;
			return newp;
		}

		public void Clear()
		{
			m_current = -1;
			m_top = -1;
			m_bottom =0;
		}
		public void Push(double offsetx,double offsety, double zoom)
		{
			m_current = MoveRight(m_current);
			m_views[m_current] = new MapView(offsetx,offsety, zoom);
			// With 4 slots the fifth push moves current from 3 to 0, equal to bottom 0, so bottom
			// becomes 1 and slot 0's old view is lost; the m_top test lets the first push land on
			// bottom without moving it.
			if(m_current == m_bottom && m_top >= 0)
				m_bottom = MoveRight(m_bottom);
			// Setting top to current discards any views ahead of the cursor.
			m_top = m_current;
		}
		public void Push(MapView mv)
		{
			m_current = MoveRight(m_current);
			m_views[m_current] = mv;
			if(m_current == m_bottom && m_top >= 0)
				m_bottom = MoveRight(m_bottom);
			m_top = m_current;
		}

		public bool GetPreviousView(out double offsetx,out double offsety, out double zoom)
		{
			offsetx = offsety = 0;
			zoom = 1;
			
			// Bottom is the oldest kept view, so there is nothing before it.
			if(m_current == m_bottom || m_current<0)
				return false;
			m_current = MoveLeft(m_current);
			offsetx = m_views[m_current].OffsetX;
			offsety = m_views[m_current].OffsetY;
			zoom = m_views[m_current].Zoom;
			return true;
		}
		public bool GetPreviousView(out MapView mv)
		{
			mv = CurrentView;
			if(m_current == m_bottom || m_current<0)
				return false;
			m_current = MoveLeft(m_current);
			mv = m_views[m_current];
			return true;
		}
		public bool GetNextView(out double offsetx,out double offsety, out double zoom)
		{
			offsetx = offsety = 0;
			zoom = 1;
			
			// This also stops on an empty stack, where both are -1.
			if(m_current == m_top)
				return false;
			m_current = MoveRight(m_current);
			offsetx = m_views[m_current].OffsetX;
			offsety = m_views[m_current].OffsetY;
			zoom = m_views[m_current].Zoom;
			return true;

		}	
		public bool GetNextView(out MapView mv)
		{
			mv = CurrentView;
			if(m_current == m_top || mv.IsEmpty)
				return false;
			m_current = MoveRight(m_current);
			mv = m_views[m_current];
			return true;

		}	
		public bool IsFull
		{
			get
			{
				if(m_current <0)
					return false;
				// Full when one more push would land on bottom.
				return (MoveRight(m_top) == m_bottom);
			}
		}
		public int PreviousViewsCount
		{
			get
			{
				if(m_current <0)
					return 0;
				// With 4 slots, bottom 1 and current 0, the wrapped branch gives 4 + 0 - 1 = 3.
				if(m_current>=m_bottom)
					return m_current - m_bottom;
				else 
					return m_views.Length+ m_current - m_bottom;
			}
		}
		public int NextViewsCount
		{
			get
			{
				if(m_top>= m_current )
					return m_top - m_current;
				else
					return m_views.Length + m_top - m_current;
			}
		}
		public int Lenth
		{
			get
			{
				return m_views.Length;
			}
		}
		public void SetLength(int length)
		{
			// Zero, negative or unchanged lengths are ignored.
			if(m_views.Length == length || length <= 0)
				return;

			if(m_current<0)
			{
				m_views = new MapView[length];
				return;
			}


			int prevcount = PreviousViewsCount;
			int nextcount = NextViewsCount;

			MapView[] newviews = new MapView[length];
			int current = m_current;
			// The current view goes to slot 0, the next views follow it, and the previous views
			// fill from the end backwards, so ring order is kept.
			newviews[0] = m_views[m_current];

			// Forward views take priority; backward ones get whatever room is left.
			int nexttotal = Math.Min(length-1, nextcount);
			MapView mv; 
			for(int i=1; i<=nexttotal; i++)
			{
				if(GetNextView(out mv))
					newviews[i] = mv;

			}
			int prevtotal = Math.Min(length - 1 - nexttotal, prevcount);
			// GetNextView moved m_current, so it is restored before walking backwards.
			m_current = current;
			for(int i=0; i<prevtotal ; i++)
			{
				if(GetPreviousView(out mv))
					newviews[length -1-i] = mv;

			}	
			// Example: 8 slots with bottom 2, current 5 and top 7, resized to 4, store views 5, 6,
			// 7 and then 4 at index 3, giving top 2, bottom 3 and current 0.
			m_top = nexttotal >0?nexttotal:0;
			m_bottom = prevtotal >0? length-prevtotal:0;
			m_current = 0;

			m_views = newviews;
 
		}
	}
}

/*
 * Holds an ordered list of SIMTaste items over CollectionBase, added, inserted, found or removed
 * by index or value.
 */
using System;
using System.Collections;

namespace Tallavel.SIM.Config
{
	public class SIMTasteCollection : CollectionBase
	{
		public void Add(SIMTaste inout)
		{
			List.Add(inout);
		}
		/// <summary>
		/// Checks the index range itself, so a bad index raises IndexOutOfRangeException; an empty
		/// list rejects every index.
		/// </summary>
		public void Remove(int index)
		{
			if (index > Count - 1 || index < 0)
				throw new IndexOutOfRangeException();
			List.RemoveAt(index);
		}
		public SIMTaste this[int Index]  
		{
			get  
			{
				return( (SIMTaste) List[Index] );
			}
		} 
		
		public int IndexOf(SIMTaste value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, SIMTaste value)
		{
			List.Insert(index, value);
		}

		public void Remove(SIMTaste value)
		{
			List.Remove(value);
		}

		public bool Contains(SIMTaste value)
		{
			return List.Contains(value);
		}
	}
}

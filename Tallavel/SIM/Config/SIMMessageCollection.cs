/*
 * Holds an ordered list of SIMMessage items over CollectionBase, added, inserted, found or removed
 * by index or value.
 */
using System;
using System.Collections;

namespace Tallavel.SIM.Config
{
	public class SIMMessageCollection : CollectionBase
	{
		public void Add( SIMMessage msg )
		{
			List.Add(msg);
		}
		/// <summary>
		/// Indexes outside 0 to Count-1 throw IndexOutOfRangeException before RemoveAt is reached;
		/// with Count 2, index 2 throws.
		/// </summary>
		public void Remove( int index )
		{
			if (index > Count - 1 || index < 0)
				throw new IndexOutOfRangeException();
			List.RemoveAt(index);
		}
		public SIMMessage this[ int Index ]  
		{
			get  
			{
				return( (SIMMessage) List[Index] );
			}
		} 
		
		public int IndexOf(SIMMessage value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, SIMMessage value)
		{
			List.Insert(index, value);
		}

		public void Remove(SIMMessage value)
		{
			List.Remove(value);
		}

		public bool Contains(SIMMessage value)
		{
			return List.Contains(value);
		}
	}
}

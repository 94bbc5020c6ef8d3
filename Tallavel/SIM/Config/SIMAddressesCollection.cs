/*
 * Holds an ordered list of SIMAddresses over CollectionBase, added, inserted, found or removed by
 * index or value.
 */
using System;
using System.Collections;

namespace Tallavel.SIM.Config
{
	public class SIMAddressesCollection : CollectionBase
	{
		public void Add( SIMAddresses msg )
		{
			List.Add(msg);
		}
		/// <summary>
		/// An index equal to Count removes the last item: with Count 3, index 3 becomes 2; on an
		/// empty list, index 0 passes through unchanged.
		/// </summary>
		public void Remove( int index )
		{
			if(index == Count && index> 0)
				index --;
			List.RemoveAt(index);
		}

		public SIMAddresses this[ int Index ]  
		{
			get  
			{
				return( (SIMAddresses) List[Index] );
			}
		}

		public int IndexOf(SIMAddresses value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, SIMAddresses value)
		{
			List.Insert(index, value);
		}

		public void Remove(SIMAddresses value)
		{
			List.Remove(value);
		}

		public bool Contains(SIMAddresses value)
		{
			return List.Contains(value);
		}
	}
}

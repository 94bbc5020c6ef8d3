namespace Tallavel.DCIP
{
	using System;
	using System.Collections;

	public class StatusTextCollection: System.Collections.CollectionBase
	{
		public void Add( StatusText statustext )
		{
			// A null entry is rejected with ArgumentNullException.
			this.List.Add( statustext );
		}

		public StatusText this[int Index]
		{
			get
			{
				return ( (StatusText) ( this.List[Index] ) );
			}
		}

		public int IndexOf( StatusText value )
		{
			return this.List.IndexOf( value );
		}

		public void Insert( int index, StatusText value )
		{
			this.List.Insert( index, value );
		}

		public void Remove( StatusText value )
		{
			this.List.Remove( value );
		}

		public bool Contains( StatusText value )
		{
			// Linear scan using Equals, so the cost grows with the number of entries.
			return this.List.Contains( value );
		}
	}
}

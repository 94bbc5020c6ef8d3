namespace Tallavel.DCIP
{
	using System;
	using System.Collections;

	public class SystemAccessCollection: System.Collections.CollectionBase
	{
		public void Add( SystemAccess sysaccess )
		{
			this.List.Add( sysaccess );
		}

		public SystemAccess this[int Index]
		{
			get
			{
				// Index must be from 0 to Count minus one.
				return ((SystemAccess)(this.List[Index]));
			}
		}

		public int IndexOf(SystemAccess value)
		{
			return this.List.IndexOf(value);
		}

		public void Insert(int index, SystemAccess value)
		{
			this.List.Insert(index, value);
		}

		public void Remove(SystemAccess value)
		{
			// Removes only the first matching entry; later duplicates stay.
			this.List.Remove(value);
		}

		public bool Contains(SystemAccess value)
		{
			return this.List.Contains(value);
		}
	}
}

using System;
using System.Collections;

namespace Tallavel.DCIP
{
	/// <summary>
	/// Interface for creating a collection of gateway
	/// </summary>
	public class GatewayCollection: CollectionBase
	{

		/// <summary>
		/// Add given gateway.
		/// </summary>
		/// <param name="gw">Existing gateway object.</param>
		public void Add(Gateway gw)
		{
			// No duplicate or null check; membership and removal compare by reference because
			// Gateway.Equals(Gateway) does not override object.Equals.
			List.Add(gw);
		}

		/// <summary>
		/// Returns the gateway object with given index.
		/// </summary>
		public Gateway this[int Index]
		{
			get { return ((Gateway)List[Index]) ; }
		}

		/// <summary>
		/// Returns the index of given gateway object.
		/// </summary>
		/// <param name="value">Existing gateway object.</param>
		/// <returns>Index of given gateway object.</returns>
		public int IndexOf(Gateway value)
		{
			return(List.IndexOf(value));
		}

		/// <summary>
		/// Insert new gateway object at the given position.
		/// </summary>
		/// <param name="index">Position to insert new gateway object.</param>
		/// <param name="value">Value of new gateway object.</param>
		public void Insert(int index, Gateway value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes the given gateway object.
		/// </summary>
		/// <param name="value">Existing gateway object.</param>
		public void Remove(Gateway value)
		{
			// Removes only the first match by reference and does nothing when the value is absent.
			List.Remove(value);
		}

		/// <summary>
		/// Returns a boolean value if the given gateway object belongs to this collection.
		/// </summary>
		/// <param name="value">Existing gateway object.</param>
		/// <returns>Boolean value which determines the belonging to this collection.</returns>
		public bool Contains(Gateway value)
		{
			return(List.Contains(value));
		}
	}

}

/*
 * Holds an IWA address plus two flags that mark the device as parallel and as multicasting; both
 * flags start false and change only through their setters.
 */
using Tallavel.SCP;

namespace Tallavel.DCIP 
{
	public class ExtendedIWA 
	{
		private IWA _address;
		private bool _parallel;
		private bool _multicasting;
		
		public ExtendedIWA()
			: this(new IWA())
		{
		}
		
		public ExtendedIWA(IWA address)
		{
			_address = address;
			_parallel = false;
			_multicasting = false;
		}
		
		/// <summary>
		/// Returns the same value as the ParallelDevice getter.
		/// </summary>
		public bool IsParallelDevice()
		{
			return _parallel;
		}
		
		public IWA Address 
		{
			get 
			{
				return _address;
			}

			set 
			{
				_address = value;
			}
		}

		public bool ParallelDevice 
		{
			get 
			{
				return _parallel;
			}
			set 
			{
				_parallel = value;
			}
		}
		
		public bool Multicasting 
		{
			get 
			{
				return _multicasting;
			}

			set 
			{
				_multicasting = value;
			}
		}
	}
}

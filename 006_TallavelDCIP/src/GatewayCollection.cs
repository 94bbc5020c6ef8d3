namespace Tallavel.DCIP
{
	using System;
	using System.Collections;

    public class GatewayCollection: System.Collections.CollectionBase
	{
        public void Add( Gateway gw )
        {
            this.List.Add( gw );
        }

        public Gateway this[int Index]
        {
            get
            {
                return ((Gateway)(this.List[Index]));
            }
        }

        public int IndexOf(Gateway value)
        {
            // Matches by Equals and returns the first position, or -1 when absent.
            return this.List.IndexOf(value);
        }

        public void Insert(int index, Gateway value)
        {
            // index may equal Count, which appends; anything outside 0..Count throws
            // ArgumentOutOfRangeException.
            this.List.Insert(index, value);
        }

        public void Remove(Gateway value)
        {
            this.List.Remove(value);
        }

        public bool Contains(Gateway value)
        {
            return this.List.Contains(value);
        }
	}
}

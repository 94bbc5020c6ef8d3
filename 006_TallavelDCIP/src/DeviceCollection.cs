namespace Tallavel.DCIP
{
    using System;
    using System.Collections;

    /// <summary>
    /// Going through List rather than InnerList runs the CollectionBase validation hooks, which
    /// reject a null device.
    /// </summary>
    public class DeviceCollection: System.Collections.CollectionBase
    {
        public void Add( Device device )
        {
            this.List.Add( device );
        }

        public Device this[int Index]
        {
            get
            {
                return ((Device)(this.List[Index]));
            }
        }

        public int IndexOf(Device value)
        {
            return this.List.IndexOf(value);
        }

        public void Insert(int index, Device value)
        {
            this.List.Insert(index, value);
        }

        public void Remove(Device value)
        {
            // Throws ArgumentException when the device is not in the list, rather than ignoring
            // it.
            this.List.Remove(value);
        }

        public bool Contains(Device value)
        {
            return this.List.Contains(value);
        }
    }
}

/*
 * Keeps an ordered list of ExtendedIWA objects on top of CollectionBase, and each member hands its
 * work to the base class's List.
 */
namespace Tallavel.DCIP
{
    using System;
    using System.Collections;

    public class ExtendedDeviceCollection: System.Collections.CollectionBase
    {
        public void Add( ExtendedIWA extendeddevice )
        {
            this.List.Add( extendeddevice );
        }

        /// <summary>
        /// Read-only indexer: an index outside 0 to Count-1 throws, and the cast assumes every
        /// stored item is an ExtendedIWA.
        /// </summary>
        public ExtendedIWA this[int Index]
        {
            get
            {
                return ((ExtendedIWA)(this.List[Index]));
            }
        }

        /// <summary>
        /// Returns -1 when the value is not in the list.
        /// </summary>
        public int IndexOf(ExtendedIWA value)
        {
            return this.List.IndexOf(value);
        }

        public void Insert(int index, ExtendedIWA value)
        {
            this.List.Insert(index, value);
        }

        public void Remove(ExtendedIWA value)
        {
            this.List.Remove(value);
        }

        public bool Contains(ExtendedIWA value)
        {
            return this.List.Contains(value);
        }
    }
}

/*
 * Typed collection of SIMGateway objects on CollectionBase, where every call goes to the inherited
 * List and only Remove(int) checks the index itself.
 */
using System;
using System.Collections;

namespace Tallavel.SIM.Config
{
    public class SIMGatewayCollection : System.Collections.CollectionBase
    {

        public void Add(SIMGateway device)
        {
            List.Add(device);
        }

        public void Remove(int index)
        {
            // The index must lie in 0 to Count-1; any other value throws IndexOutOfRangeException
            // before the list changes.
            if (index > Count - 1 || index < 0)
            {
                throw new System.IndexOutOfRangeException();
            }
            else
            {
                List.RemoveAt(index);
            }
        }

        public SIMGateway this[int Index]
        {
            get
            {
                // No range check is made here, unlike Remove(int).
                return ((SIMGateway)(List[Index]));
            }
        }

        public int IndexOf(SIMGateway value)
        {
            return (List.IndexOf(value));
        }

        public void Insert(int index, SIMGateway value)
        {
            List.Insert(index, value);
        }


        public void Remove(SIMGateway value)
        {
            List.Remove(value);
        }

        public bool Contains(SIMGateway value)
        {
            return (List.Contains(value));
        }


    }
}

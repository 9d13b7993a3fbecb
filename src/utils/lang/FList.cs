/*
 * Growable array of XObj whose Items and Count are public, so callers can loop over the first
 * Count slots directly. Capacity starts at 0 and grows to 4, then doubles to 8, 16 and so on.
 */
using ui.x.raw;

namespace utils.lang
{
    public class FList //fast List
    {

        private static XObj[] _empty = new XObj[0];
        public XObj[] Items;
        public int Count;

        public FList()
        {
            Items = _empty;
        }

        public void Add(XObj item)
        {
            if (Count == Items.Length)
                EnsureCapacity(Count+1);

            Items[Count++] = item;
        }


        public bool Remove(XObj item)
        {
            // Only the first Count slots are searched. A removal shifts later items left one place
            // and nulls the freed last slot, so order is kept.
            int index = System.Array.IndexOf(Items,item,0,Count);
            if (index >= 0)
            {
                Count--;
                if (index < Count)
                    System.Array.Copy(Items,index+1,Items,index,Count - index);

                Items[Count] = null;
                return true;
            }

            return false;
        }

        private void EnsureCapacity(int minCapacity)
        {
            if (Items.Length < minCapacity)
            {
                int newCapacity = (Items.Length == 0) ? 4 : Items.Length * 2;

                XObj[] newItems = new XObj[newCapacity];
                if (Count > 0)
                    System.Array.Copy(Items,0,newItems,0,Count);

                Items = newItems;
            }
        }

        public XObj this[int index] {
            get { return Items[index]; }
        }
    }
}

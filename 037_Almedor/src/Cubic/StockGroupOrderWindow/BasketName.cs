/*
 * Value type pairing a basket name with a number, compared by both fields so equal pairs match as
 * keys, and printed as "Name(Num)".
 */
using System;

namespace Cubic.StockGroupOrderWindow
{
    public struct BasketName
    {
        public String Name { get; private set; }
        public int Num { get; private set; }

        public BasketName(string name, int num)
            : this()
        {
            if (name == null) { throw new ArgumentNullException("name"); }

            Name = name;
            Num = num;
        }

        public static bool operator ==(BasketName p1, BasketName p2)
        {
            // String equality here is ordinal and case-sensitive, so "A" and "a" differ.
            if (p1.Name == p2.Name && p1.Num == p2.Num)
            {
                return true;
            }
            return false;
        }

        public static bool operator !=(BasketName p1, BasketName p2)
        {
            return !(p1 == p2);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is BasketName))
                return false;
            if (Name == ((BasketName)obj).Name && Num == ((BasketName)obj).Num)
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            // XOR of both hashes keeps equal pairs hashing alike.
            return Name.GetHashCode() ^ Num.GetHashCode();
        }

        public override string ToString()
        {
            // For example, name "Basket" with number 3 gives "Basket(3)".
            return String.Format("{0}({1})", Name, Num);
        }
    }
}

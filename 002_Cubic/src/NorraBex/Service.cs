namespace NorraBex
{
    /// <summary>
    /// 表示服务类型
    /// </summary>
    public struct Service
    {
        /// <summary>
        /// 表示服务类型代号
        /// </summary>
        public uint Value { get; private set; }

        /// <summary>
        /// 查询该服务类型是否合法
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Valid means no bits outside All. All (0x1133) is the union of every single flag:
                // 0x0001|0x0002|0x0010|0x0020|0x0100|0x1000. For example, 0x0011 | 0x1133 = 0x1133
                // is valid, while 0x0004 | 0x1133 = 0x1137 is not. None (0) is valid.
                return (this | ConstService.All) == ConstService.All;
            }
        }

        /// <summary>
        /// Under C# 4 a struct constructor must chain to this() before it can assign an
        /// auto-implemented property. Instances are built only through the implicit uint conversion
        /// and the operators.
        /// </summary>
        private Service(uint value)
            : this()
        {
            Value = value;
        }

        /// <summary>
        /// 判断当前服务包含指定的服务
        /// </summary>
        /// <param name="s">指定的服务</param>
        /// <returns>如果包含，为true，否则为false</returns>
        public bool IsContainValue(Service s)
        {
            return IsContainValue(s.Value);
        }

        /// <summary>
        /// 判断当前服务包含指定的服务
        /// </summary>
        /// <param name="s">指定的服务代码</param>
        /// <returns>如果包含，为true，否则为false</returns>
        public bool IsContainValue(uint s)
        {
            // True only when every bit of s is set. For example, 0x0013 contains Quotation
            // (0x0003) but not Trade (0x0030). Any value contains 0.
            return (Value & s) == s;
        }

        /// <summary>
        /// 从服务类型代号转换成服务类型的隐式转换
        /// </summary>
        /// <param name="d">服务类型代号</param>
        /// <returns>服务类型</returns>
        public static implicit operator Service(uint d)
        {
            // Any uint is accepted unchecked, so check IsValid where only known flags are allowed.
            return new Service(d);
        }

        /// <summary>
        /// 服务类型比较运算符==重载
        /// </summary>
        /// <param name="p1">运算左操作数</param>
        /// <param name="p2">运算右操作数</param>
        /// <returns>运算结果</returns>
        public static bool operator ==(Service p1, Service p2)
        {
            // Equality depends only on Value.
            return p1.Value == p2.Value;
        }

        /// <summary>
        /// 服务类型比较运算符==重载
        /// </summary>
        /// <param name="p1">运算左操作数</param>
        /// <param name="p2">运算右操作数</param>
        /// <returns>运算结果</returns>
        public static bool operator ==(Service p1, uint p2)
        {
            return p1.Value == p2;
        }

        /// <summary>
        /// 服务类型比较运算符==重载
        /// </summary>
        /// <param name="p1">运算左操作数</param>
        /// <param name="p2">运算右操作数</param>
        /// <returns>运算结果</returns>
        public static bool operator ==(uint p1, Service p2)
        {
            // Mirror of the overload above so a uint can stand on the left.
            return p2.Value == p1;
        }

        /// <summary>
        /// 服务类型比较运算符!=重载
        /// </summary>
        /// <param name="p1">运算左操作数</param>
        /// <param name="p2">运算右操作数</param>
        /// <returns>运算结果</returns>
        public static bool operator !=(Service p1, Service p2)
        {
            // Each != is the negation of the matching == so the two never disagree.
            return !(p1 == p2);
        }

        /// <summary>
        /// 服务类型比较运算符!=重载
        /// </summary>
        /// <param name="p1">运算左操作数</param>
        /// <param name="p2">运算右操作数</param>
        /// <returns>运算结果</returns>
        public static bool operator !=(Service p1, uint p2)
        {
            return !(p1 == p2);
        }

        /// <summary>
        /// 服务类型比较运算符!=重载
        /// </summary>
        /// <param name="p1">运算左操作数</param>
        /// <param name="p2">运算右操作数</param>
        /// <returns>运算结果</returns>
        public static bool operator !=(uint p1, Service p2)
        {
            return !(p1 == p2);
        }

        /// <summary>
        /// 服务类型按位或运算符|重载
        /// </summary>
        /// <param name="p1">运算左操作数</param>
        /// <param name="p2">运算右操作数</param>
        /// <returns>运算结果</returns>
        public static Service operator |(Service p1, Service p2)
        {
            // Combines flags. For example, Quot_CNS | Trade_CNS gives 0x0011.
            return new Service(p1.Value | p2.Value);
        }

        /// <summary>
        /// 服务类型按位或运算符|重载
        /// </summary>
        /// <param name="p1">运算左操作数</param>
        /// <param name="p2">运算右操作数</param>
        /// <returns>运算结果</returns>
        public static Service operator |(Service p1, uint p2)
        {
            return new Service(p1.Value | p2);
        }

        /// <summary>
        /// 服务类型按位或运算符|重载
        /// </summary>
        /// <param name="p1">运算左操作数</param>
        /// <param name="p2">运算右操作数</param>
        /// <returns>运算结果</returns>
        public static Service operator |(uint p1, Service p2)
        {
            return new Service(p1 | p2.Value);
        }

        /// <summary>
        /// 服务类型按位与运算符&amp;重载
        /// </summary>
        /// <param name="p1">运算左操作数</param>
        /// <param name="p2">运算右操作数</param>
        /// <returns>运算结果</returns>
        public static Service operator &(Service p1, Service p2)
        {
            // Masks flags. For example, 0x1133 & Trade gives 0x0030.
            return new Service(p1.Value & p2.Value);
        }

        /// <summary>
        /// 服务类型按位与运算符&amp;重载
        /// </summary>
        /// <param name="p1">运算左操作数</param>
        /// <param name="p2">运算右操作数</param>
        /// <returns>运算结果</returns>
        public static Service operator &(Service p1, uint p2)
        {
            return new Service(p1.Value & p2);
        }

        /// <summary>
        /// 服务类型按位与运算符&amp;重载
        /// </summary>
        /// <param name="p1">运算左操作数</param>
        /// <param name="p2">运算右操作数</param>
        /// <returns>运算结果</returns>
        public static Service operator &(uint p1, Service p2)
        {
            return new Service(p1 & p2.Value);
        }

        /// <summary>
        /// 服务类型按位异或运算符^重载
        /// </summary>
        /// <param name="p1">运算左操作数</param>
        /// <param name="p2">运算右操作数</param>
        /// <returns>运算结果</returns>
        public static Service operator ^(Service p1, Service p2)
        {
            // Toggles flags, so XOR with a flag already present removes it. For example, 0x0011 ^
            // 0x0010 gives 0x0001.
            return new Service(p1.Value ^ p2.Value);
        }

        /// <summary>
        /// 服务类型按位异或运算符^重载
        /// </summary>
        /// <param name="p1">运算左操作数</param>
        /// <param name="p2">运算右操作数</param>
        /// <returns>运算结果</returns>
        public static Service operator ^(Service p1, uint p2)
        {
            return new Service(p1.Value ^ p2);
        }

        /// <summary>
        /// 服务类型按位异或运算符^重载
        /// </summary>
        /// <param name="p1">运算左操作数</param>
        /// <param name="p2">运算右操作数</param>
        /// <returns>运算结果</returns>
        public static Service operator ^(uint p1, Service p2)
        {
            return new Service(p1 ^ p2.Value);
        }

        public override bool Equals(object obj)
        {
            // Only a boxed Service can be equal. A boxed uint returns false even when == would
            // accept the same number.
            if (obj == null || !(obj is Service))
                return false;
            return this == (Service)obj;
        }

        public override int GetHashCode()
        {
            // The hash comes from Value, so values that are equal under Equals hash alike.
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            // Prints the decimal number, not a name. For example, Trade (0x0030) prints "48".
            return Value.ToString();
        }

        /// <summary>
        /// 服务类型从外部引用获取的静态常量类型
        /// </summary>
        public class ConstService
        {
            /// <summary>
            /// 获取常量的值
            /// </summary>
            public Service Value { get; private set; }

            /// <summary>
            /// The constructor is private, so the static fields below are the only instances.
            /// </summary>
            private ConstService(Service s)
            {
                Value = s;
            }

            /// <summary>
            /// 服务类型常量到服务类型的隐式转换
            /// </summary>
            /// <param name="d">服务类型常量</param>
            /// <returns>服务类型</returns>
            public static implicit operator Service(ConstService d)
            {
                // Converting a null ConstService throws NullReferenceException.
                return d.Value;
            }

            /// <summary>
            /// 将类型转换成字符串表示形式
            /// </summary>
            /// <returns>字符串</returns>
            public override string ToString()
            {
                return Value.ToString();
            }

            /// <summary>
            /// 未知
            /// </summary>
            public static readonly ConstService None = new ConstService(new Service(0x0000));
            /// <summary>
            /// 实时行情
            /// </summary>
            public static readonly ConstService Quot_CNS = new ConstService(new Service(0x0001));
            /// <summary>
            /// 非实时行情
            /// </summary>
            public static readonly ConstService Quot_CNF = new ConstService(new Service(0x0002));
            /// <summary>
            /// 行情服务
            /// </summary>
            public static readonly ConstService Quotation = new ConstService(new Service(0x0003));
            /// <summary>
            /// 实时交易
            /// </summary>
            public static readonly ConstService Trade_CNS = new ConstService(new Service(0x0010));
            /// <summary>
            /// 非实时交易
            /// </summary>
            public static readonly ConstService Trade_CNF = new ConstService(new Service(0x0020));
            /// <summary>
            /// 交易服务
            /// </summary>
            public static readonly ConstService Trade = new ConstService(new Service(0x0030));
            /// <summary>
            /// 代码查询
            /// </summary>
            public static readonly ConstService Query = new ConstService(new Service(0x0100));
            /// <summary>
            /// 登陆服务
            /// </summary>
            public static readonly ConstService Login = new ConstService(new Service(0x1000));
            /// <summary>
            /// 全部服务
            /// </summary>
            public static readonly ConstService All = new ConstService(new Service(0x1133));
        }
    }
}

/*
 * Immutable authentication-type entries, each with a numeric code and a display name; the private
 * constructor means only the static constructor creates them.
 */
using System.Collections.Generic;

namespace Cubic.CommonComponents
{
    /// <summary>
    /// <para>认证类型</para>
    /// </summary>    
    public class CertifiedType
    {
        /// <summary>
        /// <para>构造函数</para>
        /// </summary>
        /// <param name="certificateCode"></param>
        /// <param name="certificateName"></param>
        private CertifiedType(int certificateCode, string certificateName) {
            this.CertificateCode = certificateCode;
            this.CertificateName = certificateName;
        }
        /// <summary>
        /// <para>认证方式</para>
        /// </summary>
        public int CertificateCode { get; private set; }
        /// <summary>
        /// <para>认证方式名称</para>
        /// </summary>
        public string CertificateName { get; private set; }

        /// <summary>
        /// <para>认证类型集</para>
        /// </summary>
        public static readonly List<CertifiedType> AllType = new List<CertifiedType>();
        /// <summary>
        /// Runs once before the type is first used, after the AllType initializer, so the list
        /// exists and holds codes 0 to 3 in this order; that order decides dropdown order and the
        /// default first selection.
        /// </summary>
        static CertifiedType() {
            AllType.Add(new CertifiedType(0, "简单认证"));
            AllType.Add(new CertifiedType(1, "认证口令"));
            AllType.Add(new CertifiedType(2, "动态口令"));
            AllType.Add(new CertifiedType(3, "UKEY"));
        }
    }
}

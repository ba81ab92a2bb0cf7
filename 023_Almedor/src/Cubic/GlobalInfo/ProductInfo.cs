/*
 * Builds the list of products for the current user from two server requests. The first request
 * fetches every product, and each one starts with IsHasPermission set to false. The second fetches
 * the user's authorization codes. For each code whose ProductId matches a product, it copies the
 * purchase and trial dates and flags and marks that product as permitted. If either answer has no
 * group, the method throws an exception instead of returning a partial list. Instances can only be
 * created and filled within the assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeRia.Common.Helpers;
using Protocol;

namespace Cubic.GlobalInfo
{
    public class ProductInfo
    {
        /// <summary>
        /// 产品编号为RWTC_STD_SQ_000001
        /// </summary>
        public static readonly string RWTC_STD_SQ_000001 = "RWTC_STD_SQ_000001";
        /// <summary>
        /// These product IDs are plain strings, compared with ProductId by ordinary string
        /// equality.
        /// </summary>
        public static readonly string RWTC_STD_SQ_000002 = "RWTC_STD_SQ_000002";
        public static readonly string RWTC_STD_SQ_0000012 = "RWTC_STD_SQ_0000012";
        public static readonly string RWTC_STD_ST_000001 = "RWTC_STD_ST_000001";
        public static readonly string RWTC_STD_ST_000002 = "RWTC_STD_ST_000002";
        public static readonly string RWTC_STD_FQ_000001 = "RWTC_STD_FQ_000001";
        public static readonly string RWTC_STD_FT_000001 = "RWTC_STD_FT_000001";
        public static readonly string RWTC_STD_FQ_000002 = "RWTC_STD_FQ_000002";
        public static readonly string RWTC_STD_OQ_000001 = "RWTC_STD_OQ_000001";
        public static readonly string RWTC_STD_OT_000001 = "RWTC_STD_OT_000001";
        public static readonly string RWTC_STD_ADMIN_000001 ="RWTC_STD_ADMIN_000001";
        public static readonly string RWTC_STD_CustAdmin_000001 = "RWTC_STD_CustAdmin_000001";

        /// <summary>
        /// The internal constructor means only this assembly, mainly GetProducts, can create
        /// instances.
        /// </summary>
        internal ProductInfo()
        {
        }

        /// <summary>
        /// 获取用户有权限的产品列表
        /// </summary>
        /// <returns></returns>
        internal static List<ProductInfo> GetProducts()
        {
            List<ProductInfo> tProducts = new List<ProductInfo>();
            //获取客户管理平台所有产品信息
             QRYCubicProductInfoANS tCubicProductInfo = RequestCenter.ReqCenter.Request<QRYCubicProductInfoANS>(new QRYCubicProductInfoREQ());
            // A missing product group stops the whole method, so the authorization request is
            // never sent.
            if (tCubicProductInfo.CubicProductInfoGroup == null)
            {
                throw new Exception("客户需要至少一个产品权限！");
            }

            // Every product starts as not permitted. Only a matching authorization code in the
            // second loop can change that.
            foreach (QRYCubicProductInfoANS.CubicProductInfo.CubicProductInfoItem productInfo in tCubicProductInfo.CubicProductInfoGroup)
            {
                tProducts.Add(new ProductInfo()
                {
                    ProductId = productInfo.ProductId,
                    ProductName = productInfo.ProductName,
                    ProductType = productInfo.ProductType,
                    Memo = productInfo.memo,
                    ExportFolderName = productInfo.ExportFolderName,
                    AllowTrailFlag = productInfo.AllowTrailFlag,
                    TrailDays = productInfo.TrailDays,
                    IsHasPermission = false
                });
            }

            //获取用户权限
            var tProductAuthCodes = RequestCenter.ReqCenter.Request<QRYProductAuthCodeANS>(new QRYProductAuthCodeREQ());
            // Even though the product list has already been built, a missing authorization group
            // makes the whole call throw.
            if (tProductAuthCodes.ProductAuthCodeGroup == null)
            {
                throw new Exception("客户需要至少有一个产品权限！");
            }

            foreach (var item in tProductAuthCodes.ProductAuthCodeGroup)
            {
                // Codes are matched by ProductId, and codes for unknown products are ignored. If
                // two codes name the same product, the flags come from the last one. The dates
                // come from the last code that gives a value above zero.
                var tProduct = tProducts.FirstOrDefault(x => x.ProductId == item.ProductId);
                if (tProduct != null)
                {
                    // A date of 0 or less counts as unset and leaves the property null. For
                    // example, a PurchaseBegindate of 0 keeps it null, while a positive value is
                    // converted with DateTimeHelper.ToDate.
                    if (item.PurchaseBegindate > 0)
                        tProduct.PurchaseBegindate = DateTimeHelper.ToDate(item.PurchaseBegindate);
                    if(item.PurchaseEndDate > 0)
                        tProduct.PurchaseEndDate = DateTimeHelper.ToDate(item.PurchaseEndDate);
                    // The expire flags are copied whatever their value, unlike the dates, which
                    // are copied only when positive.
                    tProduct.PurchaseExpireFlag = item.PurchaseExpireFlag;
                    if(item.TrailBegindate > 0)
                        tProduct.TrailBegindate = DateTimeHelper.ToDate(item.TrailBegindate);
                    if(item.TrailEndDate > 0)
                        tProduct.TrailEndDate = DateTimeHelper.ToDate(item.TrailEndDate);
                    tProduct.TrailExpireFlag = item.TrailExpireFlag;
                    tProduct.IsHasPermission = true;
                }
            }


            // Returns every product, whether permitted or not; callers can filter on
            // IsHasPermission.
            return tProducts;
        }

        
        /// <summary>
        /// 产品编号
        /// </summary>
        public string ProductId { get; internal set; }
        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName { get; internal set; }
        /// <summary>
        /// 产品类型
        /// </summary>
        public char ProductType { get; internal set; }
        public string ExportFolderName { get; internal set; }
        public short AllowTrailFlag { get;  internal set; }
        public  int TrailDays { get; internal set; }
        public string Memo { get; internal set; }
        /// <summary>
        /// 购买标识
        /// </summary>
        public bool IsHasPermission { get; internal set; }
        /// <summary>
        /// These dates stay null unless a matching authorization code gave a positive value.
        /// </summary>
        public DateTime?  PurchaseBegindate { get; internal set; }
        public DateTime? PurchaseEndDate { get; internal set; }
        public short PurchaseExpireFlag { get; internal set; }
        public DateTime? TrailBegindate { get; internal set; }
        public DateTime? TrailEndDate { get; internal set; }
        public short TrailExpireFlag { get; internal set; }
    }
}

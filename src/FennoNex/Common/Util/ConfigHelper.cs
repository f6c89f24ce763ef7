/*
 * Reads application settings from the appSettings section of the configuration file, one static
 * property per key, and each property's key is spelled exactly like its own name. Values pass
 * through ConvertHelper to become strings or booleans, so what a missing or malformed entry yields
 * depends on that helper. Nothing is stored here, and every access reads the setting again.
 */
using System;
using System.Configuration;
using FennoNex.Framework.Common;

namespace FennoNex.Common.Util
{
    public class ConfigHelper
    {
        /// <summary>
        /// 当前运行的环境保存
        /// </summary>
        public static string EnvironmentHostName
        {
            get {return ConvertHelper.ToString(ConfigurationManager.AppSettings["EnvironmentHostName"]); }
        }

        /// <summary>
        /// 是否支付宝处于维护阶段
        /// </summary>
        public static bool IsAlipayMaintain
        {
            // The four payment-channel maintenance flags follow the same pattern. Each is read on
            // its own, so one channel can be flagged without affecting the others.
            get{ return ConvertHelper.ToBoolean(ConfigurationManager.AppSettings["IsAlipayMaintain"]);}
        }
        /// <summary>
        /// 是否财富通处于维护阶段
        /// </summary>
        public static bool IsTenpayMaintain
        {
            get{ return ConvertHelper.ToBoolean(ConfigurationManager.AppSettings["IsTenpayMaintain"]);}
        }
        /// <summary>
        /// 是否国付宝处于维护阶段
        /// </summary>
        public static bool IsGopayMaintain
        {
            get { return ConvertHelper.ToBoolean(ConfigurationManager.AppSettings["IsGopayMaintain"]); }
        }

        /// <summary>
        /// 是否联动易融处于维护阶段
        /// </summary>
        public static bool IsShengpayMaintain
        {
            get { return ConvertHelper.ToBoolean(ConfigurationManager.AppSettings["IsShengpayMaintain"]); }
        }

        /// <summary>
        /// 财富通KEY值
        /// </summary>
        public static string TenpayKey
        {
            // Key values are returned as whatever ConvertHelper makes of the configured text, and
            // nothing here checks them.
            get { return ConvertHelper.ToString(ConfigurationManager.AppSettings["TenpayKey"]); }
        }

        /// <summary>
        /// 取得银行通KEY值
        /// </summary>
        public static string ShengpayKey
        {
            get{ return ConvertHelper.ToString(ConfigurationManager.AppSettings["ShengpayKey"]); }
        }

        /// <summary>
        /// 是否普通提现维护
        /// </summary>
        public static bool IsNormalWithdrawMaintain
        {
            get{ return ConvertHelper.ToBoolean(ConfigurationManager.AppSettings["IsNormalWithdrawMaintain"]); }
        }
        /// <summary>
        /// 优惠券系统是否自动更新
        /// </summary>
        public static bool IsCouponMaintenance
        {
            get{return ConvertHelper.ToBoolean(ConfigurationManager.AppSettings["IsCouponMaintenance"]); }
        }

        /// <summary>
        /// 获取运行环境
        /// </summary>
        public static string RunEnvironment
        {
            get {
                return ConvertHelper.ToString(ConfigurationManager.AppSettings["RunEnvironment"]);
            }
        }
            
        /// <summary>
        /// MAC地址白名单
        /// </summary>
        public static string[] WhiteMacAddressArr
        {
            // Splits on commas only and keeps spaces and empty pieces: a setting of "A, B," gives
            // three entries, "A", " B" and an empty string, so comparisons must trim or match
            // exactly.
            get { return ConvertHelper.ToString(ConfigurationManager.AppSettings["WhiteMacAddressArr"]).Split(',');}
        }

    }
}

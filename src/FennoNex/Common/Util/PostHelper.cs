/*
 * Parses one postage amount out of a fee string whose entries are separated by "|" and, for the
 * first two, end in "元". With input "10元|15元|25", type 1 yields 10, type 2 yields 15 and type 3
 * yields 25.
 */
using System;

namespace FennoNex.Common.Util
{
    public class PostHelper
    {
        /// <summary>
        /// 解析邮资
        /// </summary>
        /// <param name="type">1 平邮  2快递  3 EMS</param>
        /// <param name="post_fee"></param>
        public static decimal GetPostFee(int type, string post_fee)
        {
            int index = 0;
            string post = string.Empty;
            switch (type)
            {
                case 1:                
                    //平邮
                    index = post_fee.IndexOf("元");
                    // A string without "元" gives index -1, and Substring then throws
                    // ArgumentOutOfRangeException.
                    post = post_fee.Substring(0, index);

                    break;
                case 2:                    
                    //快递
                    index = post_fee.IndexOf("|");
                    // Includes the "|", so that stripping post.Length characters on the next line
                    // also removes the separator.
                    post = post_fee.Substring(0, index + 1);

                    post_fee = post_fee.Substring(post.Length);

                    index = post_fee.IndexOf("元");
                    post = post_fee.Substring(0, index);

                    break;
                case 3:
                    
                    index = post_fee.IndexOf("|");
                    post = post_fee.Substring(0, index + 1);

                    post_fee = post_fee.Substring(post.Length);

                    //EMS
                    index = post_fee.IndexOf("|");
                    post = post_fee.Substring(0, index + 1);

                    post_fee = post_fee.Substring(post.Length);

                    // The third entry is taken whole, so it must hold only a number for
                    // Convert.ToDecimal.
                    post = post_fee;
                    
                    break;

                default:
                    break;
            }
            // For any type other than 1, 2 or 3, post stays empty and Convert.ToDecimal throws a
            // FormatException.
            return Convert.ToDecimal(post);
        }
    }
}

/*
 * Builds logistics company records from an XML document embedded in the assembly and looks them up
 * by name or by code. It can also check a tracking number against a company's regular expression.
 * GetCompanyInfoList loads and parses the resource afresh on every call, and every lookup goes
 * through it. Failed lookups become FennoNexOperateException with the NoSuchLogisticsCompany code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using FennoNex.Common.DomainModule;

namespace FennoNex.Common.Util
{
    public sealed class LogisticsHelper
    {
        public static List<LogisticsCompanyInfo> GetCompanyInfoList()
        {
            List<LogisticsCompanyInfo> ret = new List<LogisticsCompanyInfo>();

            string[] files = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            // Takes the first manifest resource whose name contains this file name; if none does,
            // First throws InvalidOperationException.
            string file = files.First(n =>n.IndexOf("物流公司资料.htm") > -1);

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading fetches no external DTDs or entities that the document
            // references.
            doc.XmlResolver = null;
            using (Stream stream = typeof(LogisticsHelper).Assembly.GetManifestResourceStream(file))
            {
                doc.Load(stream);
            }

            // Every child of body is taken as one company. ID, 编码 and 物流公司名称 must each be present,
            // while the regex element is optional and empty text leaves Reg_mail_no unset.
            XmlNodeList nodes = doc.DocumentElement.SelectSingleNode("body").ChildNodes;

            foreach (XmlNode node in nodes)
            {
                LogisticsCompanyInfo info = new LogisticsCompanyInfo();
                info.ID = Convert.ToInt32(node.SelectSingleNode("ID").InnerText);
                info.Code = node.SelectSingleNode("编码").InnerText;
                info.Name = node.SelectSingleNode("物流公司名称").InnerText;
                XmlNode nodeTemp = node.SelectSingleNode("正则验证");
                if ((nodeTemp != null) && (!string.IsNullOrEmpty(nodeTemp.InnerText)))
                {
                    info.Reg_mail_no = nodeTemp.InnerText;
                }

                ret.Add(info);
            }

            return ret;
        }

        public static LogisticsCompanyInfo GetCompanyInfoByName(string companyName)
        {
            LogisticsCompanyInfo retInfo;

            try
            {
                List<LogisticsCompanyInfo> infoList = GetCompanyInfoList();

                // Single throws InvalidOperationException for zero matches and for duplicate names
                // alike. The catch also covers a missing resource from GetCompanyInfoList, so all
                // three cases are reported as an unknown company.
                retInfo = infoList.Single(info => info.Name == companyName);
            }
            catch (System.InvalidOperationException)
            {
                throw new FennoNex.Common.FennoNexException.FennoNexOperateException(string.Format("公司名称{0}不存在物流系统中", companyName), FennoNex.Common.FennoNexException.FennoNexCustomerExceptionCode.NoSuchLogisticsCompany);
            }

            return retInfo;
        }

        public static LogisticsCompanyInfo GetCompanyInfoByCode(string companyCode)
        {
            LogisticsCompanyInfo retInfo;

            try
            {
                List<LogisticsCompanyInfo> infoList = GetCompanyInfoList();

                retInfo = infoList.Single(info => info.Code == companyCode);
            }
            catch (System.InvalidOperationException)
            {
                throw new FennoNex.Common.FennoNexException.FennoNexOperateException(string.Format("公司编码{0}不存在物流系统中", companyCode), FennoNex.Common.FennoNexException.FennoNexCustomerExceptionCode.NoSuchLogisticsCompany);
            }

            return retInfo;
        }

        public static bool ValidateMailNo(string companyCode,string mailNo)
        {
            LogisticsCompanyInfo info = GetCompanyInfoByCode(companyCode);

            // A company without a pattern accepts any number. Otherwise IsMatch is unanchored
            // unless the pattern itself anchors, so a match anywhere in mailNo passes. An unknown
            // code throws instead of returning false.
            if (! string.IsNullOrEmpty(info.Reg_mail_no))
            {
                Regex reg = new Regex(info.Reg_mail_no);

                if (!reg.IsMatch(mailNo))
                {
                    return false;
                }
            }
            return true;
        }
    }
}

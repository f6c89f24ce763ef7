/*
 * Declares the WebServiceHelper class, which has no members.
 */
using System.IO.Compression;
using System.Xml.Serialization;

namespace FennoNex.Common.Util
{
    public class WebServiceHelper
    {
        
    } 
}

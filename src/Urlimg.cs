/*
 * Pairs an integer id with a url string as a WCF data contract.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
 
[DataContract]
public class Urlimg
{
    [DataMember]
    public int id { get; set; }

    [DataMember]
    public string url { get; set; }
}

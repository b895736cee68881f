/*
 * Pairs a customer number and a mobile number string with a numeric custOTP, exchanged as a WCF
 * data contract.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
 
[DataContract]
public class CustomerOTP
{
    [DataMember]
    public string CustNo { get; set; }
    
    [DataMember]
    public long custOTP { get; set; }
    [DataMember]
    public string MobNo { get; set; }
    
}

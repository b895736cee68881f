/*
 * Groups five strings, CustNoOTP, Status, astatus, stlamt and R1, into one WCF data contract.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
 
 namespace PersonsService
{
       [DataContract]
public class CustomerNoOTP
{
    [DataMember]
    public string CustNoOTP { get; set; }
    [DataMember]
    public string Status { get; set; }
 
    [DataMember]
    public string astatus { get; set; }

     /// <summary>
     /// stlamt is a string, so any amount in it must be parsed before use.
     /// </summary>
     [DataMember]
    public string stlamt { get; set; }
 [DataMember]
    public string R1 { get; set; }



}

}

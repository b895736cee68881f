/*
 * Wraps a single account number string so it can be serialized alone as a WCF data contract.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;

[DataContract]
public class AccountsNos
{
    [DataMember]
    public string Accno { get; set; }

}

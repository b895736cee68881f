/*
 * Carries an account number and account type, both strings, as a WCF data contract.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
 
[DataContract]
public class Accounts
{
    [DataMember]
    public string Accno { get; set; }
    
    [DataMember]
    public string AccType { get; set; }
    
}

/*
 * Carries a customer number together with gaccno, sname, retdate, stype, acctype and accno, all as
 * strings, for WCF serialization.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
 
[DataContract]
public class Customersurity
{
    [DataMember]
    public string CustNo { get; set; }
    
    [DataMember]
    public string gaccno { get; set; }

    [DataMember]
    public string sname { get; set; }

    /// <summary>
    /// retdate is a string, so its date format is not checked here.
    /// </summary>
    [DataMember]
    public string retdate { get; set; }

    [DataMember]
    public string stype { get; set; }

    [DataMember]
    public string acctype { get; set; }

    [DataMember]
    public string accno { get; set; }

}

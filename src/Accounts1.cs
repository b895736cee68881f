/*
 * Describes one account record with its number, two date strings, amount, interest rate, period
 * fields, maturity amount and type, serialized through WCF.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
 
[DataContract]
public class Accounts1
{
    [DataMember]
    public string Accno { get; set; }
    
    [DataMember]
    public string date1 { get; set; }
    
    [DataMember]
    public double amt { get; set; }
   
    [DataMember]
    public double intrate { get; set; }
    
    [DataMember]
    public string AccPeriod { get; set; }
    
    [DataMember]
    public string AccPScale { get; set; }
    
    [DataMember]
    public string date2 { get; set; }

    /// <summary>
    /// MaturityAmt is a string while amt is a double, so callers must format or parse it
    /// themselves.
    /// </summary>
    [DataMember]
    public string MaturityAmt { get; set; }

    [DataMember]
    public string AccType { get; set; }

}

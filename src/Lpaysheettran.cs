/*
 * One row with an int serial number, a date string and four double amounts, Cr, Dr, Balance and
 * Inamt, serialized as a WCF data contract.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
 
[DataContract]
public class Lpaysheettran
{
    [DataMember]
    public int SrNo { get; set; }

    [DataMember]
    public string tDate1 { get; set; }

    [DataMember]
    public double Cr { get; set; }

    [DataMember]
    public double Dr { get; set; }

    /// <summary>
    /// Balance is stored, not derived from Cr and Dr here, so the sender supplies it.
    /// </summary>
    [DataMember]
    public double Balance { get; set; }

    [DataMember]
    public double Inamt { get; set; }
}

/*
 * One row with a long serial number, a date string and twelve double amounts ending in total,
 * exchanged as a WCF data contract.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
 
[DataContract]
public class Custtledger
{
    /// <summary>
    /// srno is only a value on the row; any ordering or uniqueness depends on whoever assigns it.
    /// </summary>
    [DataMember]
    public long srno { get; set; }

    [DataMember]
    public string date1 { get; set; }

    [DataMember]
    public double vargani { get; set; }

    [DataMember]
    public double share { get; set; }

    [DataMember]
    public double slp { get; set; }

    [DataMember]
    public double sli { get; set; }

    [DataMember]
    public double ilp { get; set; }

    [DataMember]
    public double ili { get; set; }

    [DataMember]
    public double elp { get; set; }

    [DataMember]
    public double eli { get; set; }

    [DataMember]
    public double rd { get; set; }

    [DataMember]
    public double rdd { get; set; }

    [DataMember]
    public double skm { get; set; }

    /// <summary>
    /// total is stored as given; nothing in this class computes it from the other eleven columns,
    /// so whoever fills the row must keep them consistent.
    /// </summary>
    [DataMember]
    public double total { get; set; }

}

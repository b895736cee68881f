/*
 * Holds one member's profile as a WCF data contract: name, contact details, dates, nominee, bank
 * details, address and employment fields, every one of them a string.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
 
[DataContract]
public class Customer
{
    [DataMember]
    public string CustNo { get; set; }
    
    [DataMember]
    public string membername { get; set; }
    [DataMember]
    public string phonenumber { get; set; }
    /// <summary>
    /// dob1 and retdate are strings, so the date format is whatever the sender supplies; nothing
    /// here parses or checks it.
    /// </summary>
    [DataMember]
    public string dob1 { get; set; }
    [DataMember]
    public string retdate { get; set; }
    [DataMember]
    public string mailid { get; set; }
    [DataMember]
    public string nominee { get; set; }
    [DataMember]
    public string bankname { get; set; }
    [DataMember]
    public string bankbname { get; set; }
    [DataMember]
    public string bankaccno { get; set; }
    [DataMember]
    public string bankifsc { get; set; }
    [DataMember]
    public string CAdd { get; set; }
    /// <summary>
    /// BasicSalary is a string, not a number, so any arithmetic on it needs parsing first.
    /// </summary>
    [DataMember]
    public string BasicSalary { get; set; }
    [DataMember]
    public string TicketNo { get; set; }
    [DataMember]
    public string designation { get; set; }
    [DataMember]
    public string Department { get; set; }

}

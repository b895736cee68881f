/*
 * Holds a customer number, rd_amt, deposite_period, rd_interest, amt_after_maturity and
 * first_install_date as one WCF data contract.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
 
namespace PersonsService
{
     [DataContract]
    public class Saverdapply
    {


        [DataMember]
        public string custno { get; set; }
        [DataMember]
        public double  rd_amt { get; set; }
        [DataMember]
        public double deposite_period { get; set; }
        [DataMember]
        public double rd_interest { get; set; }
        /// <summary>
        /// amt_after_maturity is a supplied value; nothing here derives it from the amount, period
        /// or interest fields.
        /// </summary>
        [DataMember]
        public double amt_after_maturity { get; set; }
        /// <summary>
        /// first_install_date is a string, so its format is not checked here.
        /// </summary>
        [DataMember]
        public string  first_install_date { get; set; }
    }

    }

/*
 * Holds customer and account numbers, loan amounts and a balance as doubles, the PStatus and L50P
 * strings and maxLoanAmt, exchanged as a WCF data contract.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
   
namespace PersonsService
{
     [DataContract]
    public class Stlloanapplystatus
    {
        [DataMember]
        public string CustNo { get; set; }
        [DataMember]
        public string AccNo { get; set; }
        [DataMember]
        public double PLoanAmt { get; set; }
        [DataMember]
        public double PLoanBalance { get; set; }
        [DataMember]
        public double ALoanAmt { get; set; }
        [DataMember]
        public string PStatus { get; set; }

        /// <summary>
        /// L50P is a string rather than a boolean, so callers compare its text.
        /// </summary>
        [DataMember]
        public string L50P { get; set; }

        /// <summary>
        /// maxLoanAmt is supplied by the sender; no limit is applied to ALoanAmt within this class.
        /// </summary>
        [DataMember]
        public double maxLoanAmt { get; set; }

    }

    }

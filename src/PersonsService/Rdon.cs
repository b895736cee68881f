/*
 * Holds one record with doubles amt, Rdint, Matramt and Rdperiod plus strings for customer number,
 * account name and number, two dates, remark, status and r2, serialized as a WCF data contract.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace PersonsService
{
    [DataContract]
    public class Rdon
    {
        [DataMember]
        public double amt { get; set; }

        [DataMember]
        public string custno { get; set; }

        [DataMember]
        public double Rdint { get; set; }

        /// <summary>
        /// Matramt is stored as given; this class does not compute it from amt, Rdint or Rdperiod,
        /// so the sender must keep them consistent.
        /// </summary>
        [DataMember]
        public double Matramt { get; set; }

        [DataMember]
        public double Rdperiod { get; set; }

        [DataMember]
        public string accname { get; set; }

        [DataMember]
        public string Accno { get; set; }

        /// <summary>
        /// date1 and date2 are strings with no format enforced here.
        /// </summary>
        [DataMember]
        public string date1 { get; set; }

        [DataMember]
        public string remark { get; set; }

        [DataMember]
        public string status { get; set; }

        [DataMember]
        public string date2 { get; set; }

         [DataMember]
        public string r2 { get; set; }

    }
}

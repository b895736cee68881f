/*
 * Carries CustNo with two further strings, Mobno and Mob, as a WCF data contract in the
 * PersonsService namespace.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
 
namespace PersonsService
{
     [DataContract]
    public class CustomerNo
    {
        [DataMember]
        public string CustNo { get; set; }


        [DataMember]
        public string Mobno { get; set; }

        [DataMember]
        public string Mob { get; set; }

    }

    }

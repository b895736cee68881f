/*
 * One transaction row with an Int32 Srno, customer and account numbers, a date string, six double
 * amounts and a Part string, serialized through WCF; the System import supplies Int32.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
 
namespace PersonsService
{
     [DataContract]
    public class Transactions
    {
        [DataMember]
        public Int32 Srno { get; set; }

        [DataMember]
        public string Custno { get; set; }

        [DataMember]
        public string AccNo { get; set; }

        /// <summary>
        /// Date1 is a string, so sorting or comparing by it is textual unless it is parsed first.
        /// </summary>
        [DataMember]
        public string Date1 { get; set; }

        [DataMember]
        public double Cr1 { get; set; }

        [DataMember]
        public double Dr1 { get; set; }

        /// <summary>
        /// Bal1 is stored as given, not computed from Cr1 and Dr1 here.
        /// </summary>
        [DataMember]
        public double Bal1 { get; set; }

         [DataMember]
        public double Int1 { get; set; }

        [DataMember]
        public double LInt1 { get; set; }

        [DataMember]
        public double Ocr1 { get; set; }

        [DataMember]
        public string Part { get; set; }

    }

    }

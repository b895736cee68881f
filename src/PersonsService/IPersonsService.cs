/*
 * Declares the WCF REST contract for customer lookups, account listings, transaction statements,
 * loan and deposit applications, and login, OTP and password operations. Every operation answers
 * an HTTP GET; some use WebGet and others use WebInvoke with Method set to GET. Inputs arrive
 * either as path segments or as query-string values named in each UriTemplate, and WCF binds each
 * template variable to the method parameter of the same name. So every input is a string, and any
 * parsing happens in the implementing class. Each result is serialized to JSON: lists become
 * arrays and single objects become objects.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;


namespace PersonsService
{
    /// <summary>
    /// Each template variable must match a parameter name of its method; if a parameter is renamed
    /// without renaming its variable, WCF rejects the contract when the service opens.
    /// </summary>
    [ServiceContract]
    public interface IPersonsService
    {
        /// <summary>
        /// The single path segment after memberdata becomes custno, and a request without that
        /// segment matches no template.
        /// </summary>
        [OperationContract]
        [WebGet(
            UriTemplate = "memberdata/{custno}", ResponseFormat = WebMessageFormat.Json)]
        Customer memberdata(string custno);


        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/memaccountnos/{custno}", ResponseFormat = WebMessageFormat.Json)]
        List<AccountsNos> memaccnos(string custno);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/memberOTP/{custno}", ResponseFormat = WebMessageFormat.Json)]
        CustomerOTP memberOTP(string custno);

        /// <summary>
        /// Takes no input and returns every Customer the implementation yields as one JSON array.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPersonsDataJsons", ResponseFormat = WebMessageFormat.Json)]
        List<Customer> GetPersonsDataJsons();

        /// <summary>
        /// Uses the same Customersurity result type as GetPersonnomineeDataJsons, so both endpoints
        /// emit the same JSON shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/getpersonsuritydatajsons/{custno}", ResponseFormat = WebMessageFormat.Json)]
        List<Customersurity> GetPersonsurityDataJsons(string custno);
        
        [OperationContract]
        [WebGet(UriTemplate = "/getpersonnomineedatajsons/{custno}", ResponseFormat = WebMessageFormat.Json)]
        List<Customersurity> GetPersonnomineeDataJsons(string custno);


        [OperationContract]
        [WebGet(UriTemplate = "/GetPersonsAccJsons/{custno}", ResponseFormat = WebMessageFormat.Json)]
        List<Accounts> GetPersonsAccJsons(string custno);

        /// <summary>
        /// This method and GetPersonsAccJsons return Accounts, while the mrd, mfd and mloan
        /// variants below return Accounts1, so the JSON fields a caller receives depend on the
        /// route.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPersonsAccJsonsmdep/{custno}", ResponseFormat = WebMessageFormat.Json)]
        List<Accounts> GetPersonsAccJsonsmdep(string custno);

        [OperationContract]
        [WebGet(UriTemplate = "/GetPersonsAccJsonsmrd/{custno}", ResponseFormat = WebMessageFormat.Json)]
        List<Accounts1> GetPersonsAccJsonsmrd(string custno);

        [OperationContract]
        [WebGet(UriTemplate = "/GetPersonsAccJsonsmfd/{custno}", ResponseFormat = WebMessageFormat.Json)]
        List<Accounts1> GetPersonsAccJsonsmfd(string custno);

        [OperationContract]
        [WebGet(UriTemplate = "/GetPersonsAccJsonsmloan/{custno}", ResponseFormat = WebMessageFormat.Json)]
        List<Accounts1> GetPersonsAccJsonsmloan(string custno);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/GetAccTranJsons/{Custno}/{Accno}/{acctype}", ResponseFormat = WebMessageFormat.Json)]
        List<Transactions> GetAccTranJsons(string Custno, string Accno,string acctype);

        /// <summary>
        /// Date1 and Date2 each fill one path segment. A date string containing a slash would split
        /// into extra segments and match no template, and the date format itself is left to the
        /// implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/GetAccStatement/{Custno}/{Accno}/{acctype}/{Date1}/{Date2}", ResponseFormat = WebMessageFormat.Json)]
        List<Transactions> GetAccStatement(string Custno, string Accno, string acctype, string Date1, string Date2);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/GetAccTotalLedger/{Custno}", ResponseFormat = WebMessageFormat.Json)]
        List<Custtledger> GetAccTotalLedger(string Custno);


        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/GetDocumentList", ResponseFormat = WebMessageFormat.Json)]
        List<Accounts> GetDocumentList();


        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/GetImageUrls/{custno}", ResponseFormat = WebMessageFormat.Json)]
        List<Urlimg> GetImageUrls(string custno);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/GetApplyonline/{custno}", ResponseFormat = WebMessageFormat.Json)]
        List<Rdon> GetApplyonline(string custno);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/GetLpaysheettrans/{tDate1}/{Pr}/{Rt}/{Prd}/{ltype}", ResponseFormat = WebMessageFormat.Json)]
        List<Lpaysheettran> GetLpaysheettrans(string tDate1,string Pr,string Rt,string Prd,string ltype);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/GetAccdetails/{Custno}/{Accno}/{acctype}", ResponseFormat = WebMessageFormat.Json)]
        Accounts1 GetAccdetails(string Custno, string Accno,string acctype);


        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/Getstlloanapply/{Custno}", ResponseFormat = WebMessageFormat.Json)]
        Stlloanapplystatus Getstlloanapply(string Custno);

        /// <summary>
        /// It is reached by GET, with the previous and new amounts carried as path segments rather
        /// than in a request body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/Savestlloanapply/{Custno}/{prelamt}/{prelbal}/{newlamt}", ResponseFormat = WebMessageFormat.Json)]
        Stlloanapplystatus Savestlloanapply(string Custno, string prelamt, string prelbal, string newlamt);

        /// <summary>
        /// Six path segments supply the deposit values, and first_install_date has the same
        /// one-segment limit as the statement dates.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/SaveRd/{custno}/{rd_amt}/{deposite_period}/{rd_interest}/{amt_after_maturity}/{first_install_date}", ResponseFormat = WebMessageFormat.Json)]
        Saverdapply SaveRd( string custno, string rd_amt, string deposite_period, string rd_interest, string amt_after_maturity, string first_install_date);

        /// <summary>
        /// Unlike path segments, query-string variables are optional. A request that omits userid
        /// or password still matches this route, and the missing argument arrives as null.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "IsValidUser?userid={userid}&password={password}", ResponseFormat = WebMessageFormat.Json)]
        CustomerNo IsValidUser(string userid, string password);

        [OperationContract]
        [WebGet(UriTemplate = "IsValidUserOTP?userid={userid}&otpcode={otpcode}", ResponseFormat = WebMessageFormat.Json)]
        CustomerNoOTP IsValidUserOTP(string userid, string otpcode);

        /// <summary>
        /// Adds CustNo to the mobile number and code, and returns the same CustomerNoOTP shape as
        /// IsValidUserOTP.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "IsValidrUserOTP?MobNo={MobNo}&LOTP={LOTP}&CustNo={CustNo}", ResponseFormat = WebMessageFormat.Json)]
        CustomerNoOTP IsValidrUserOTP(string MobNo, string LOTP, string CustNo);

        [OperationContract]
        [WebGet(UriTemplate = "G1VerifyOTP?LOTP={LOTP}&CustNo={CustNo}", ResponseFormat = WebMessageFormat.Json)]
        CustomerNoOTP G1VerifyOTP(string LOTP, string CustNo);
         [OperationContract]
        [WebGet(UriTemplate = "G2VerifyOTP?LOTP={LOTP}&CustNo={CustNo}", ResponseFormat = WebMessageFormat.Json)]
        CustomerNoOTP G2VerifyOTP(string LOTP, string CustNo);

        /// <summary>
        /// The query key is mobileno but the bound parameter is mobno, so clients must send
        /// mobileno for the value to reach the method.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "IsValidUsersendOTP?userid={userid}&mobileno={mobno}", ResponseFormat = WebMessageFormat.Json)]
        CustomerNo IsValidUsersendOTP(string userid, string mobno);
        
        /// <summary>
        /// G1sendOTP and G2sendOTP differ only in their route; both take userid alone and return
        /// CustomerNo.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "G1sendOTP?userid={userid}", ResponseFormat = WebMessageFormat.Json)]
        CustomerNo G1sendOTP(string userid);
         [OperationContract]
        [WebGet(UriTemplate = "G2sendOTP?userid={userid}", ResponseFormat = WebMessageFormat.Json)]
        CustomerNo G2sendOTP(string userid);
         

        /// <summary>
        /// Four query values, including the current and new passwords, are bound by name. Because
        /// query variables are optional in matching, the implementation sees null for any that are
        /// missing.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "ChangePass?custno={custno}&userid={userid}&password={password}&npassword={npassword}", ResponseFormat = WebMessageFormat.Json)]
        CustomerNo ChangePass(string custno,string userid, string password, string npassword);


    }
}

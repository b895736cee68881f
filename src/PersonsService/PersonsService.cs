/*
 * Exposes the service contract by turning each call into one SQL Server stored procedure call on
 * the connection string named B40ConnectionString, then mapping the result into plain objects.
 * Every method opens its own connection and binds its string arguments as typed parameters. It
 * then either reads a single row through a data reader or fills a DataTable and walks its rows by
 * column position. Result objects, the adapter and the table live in instance fields, which the
 * methods overwrite on each call instead of using per-call locals. Every database or conversion
 * error inside a try is caught and turned into null, and on the single-row methods an empty result
 * also gives null, so null stands for both a missing row and an error.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;


namespace PersonsService
{
   /// <summary>
   /// Implements IPersonsService. Every method writes into the fields below, so the single-row
   /// object a method returns is the field itself, and the next call on this instance that fills
   /// the same field writes into that same object.
   /// </summary>
   public class PersonsService : IPersonsService
    {

        /// <summary>
        /// Holders for results. The single-row methods fill one of these in place and return it.
        /// The list methods assign a fresh object to the matching field for each row before adding
        /// it, so after a list call the field refers to the last row built.
        /// </summary>
        Customer Cust1 = new Customer();
        CustomerOTP Custotp = new CustomerOTP();
        Customersurity Custsurity = new Customersurity();
        Custtledger cttl = new Custtledger();
        Accounts Acc1 = new Accounts();
        Urlimg Im1 = new Urlimg();
        Accounts1 Acc2 = new Accounts1();
        CustomerNo c1 = new CustomerNo();
        CustomerNoOTP c1otp = new CustomerNoOTP();
        Transactions tran1 = new Transactions();
        Rdon r1 = new Rdon();
        Lpaysheettran lpat = new Lpaysheettran();
        AccountsNos anos = new AccountsNos();
        Stlloanapplystatus Stllaply1 = new Stlloanapplystatus();
        Saverdapply Rdapp = new Saverdapply();

        /// <summary>
        /// Adapter and table used by the list methods. Each list call replaces both, and they keep
        /// that call's rows until the next list call.
        /// </summary>
        SqlDataAdapter sda;
        DataTable dt;

        public object JsonConvert { get; private set; }

        /// <summary>
        /// Returns the account numbers that And_getliveacclist lists for a customer, taken from the
        /// first column of each row. An empty result gives an empty list, and any error gives null.
        /// </summary>
        public  List<AccountsNos> memaccnos(string custno)
        {
            List<AccountsNos> Acc = new List<AccountsNos>();
            SqlConnection cn = new SqlConnection();

            // This lookup sits outside the try, here and in every other method. A missing or
            // misnamed connection-string entry therefore throws straight to the caller instead of
            // yielding null.
            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_getliveacclist", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = custno;
                // Fill runs the procedure on the connection that is already open and leaves it
                // open. It loads every row into memory before the loop reads any of them.
                sda = new SqlDataAdapter(cmd);
                dt = new DataTable("APaging");
                sda.Fill(dt);
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    // A new object per row is needed because the list stores references. Reusing
                    // one object would make every entry show the last row's value.
                    anos = new AccountsNos();
                    anos.Accno = Convert.ToString(dt.Rows[i][0]);
                    Acc.Add(anos);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one partway through the rows, discards what was already
                // read. The method returns null, never a partial list.
                Acc = null;
            }
            finally
            {
                // Close runs on every path. Closing a connection whose Open failed does nothing,
                // so no check is needed before it.
                cn.Close();
            }
            return Acc;
        }

        /// <summary>
        /// Submits the given values to And_Save_Rd and returns the first row the procedure sends
        /// back, mapped into the shared Rdapp field. No row back, or any error, gives null.
        /// </summary>
        public Saverdapply SaveRd(string custno, string rd_amt, string deposite_period, string rd_interest, string amt_after_maturity, string first_install_date)
        {

             SqlConnection cn = new SqlConnection();
             cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;

             try
             {
                 cn.Open();
                 SqlCommand cmd = new SqlCommand("And_Save_Rd", cn);
                 cmd.CommandType = CommandType.StoredProcedure;
                
                 cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = custno;
                 // Amount, period, interest and maturity values arrive as text but are bound as
                 // Float. The string is converted when the command executes, so text like "12.5"
                 // works, while text that is not a number throws at that point and the method
                 // returns null.
                 cmd.Parameters.Add("@rd_amt", SqlDbType.Float).Value = rd_amt;
                 cmd.Parameters.Add("@deposite_period", SqlDbType.Float).Value = deposite_period;
                 cmd.Parameters.Add("@rd_interest", SqlDbType.Float).Value = rd_interest;
                 cmd.Parameters.Add("@amt_after_maturity", SqlDbType.Float).Value = amt_after_maturity;
                 // The first instalment date is also passed as text into a DateTime parameter and
                 // parsed at execution. A date that cannot be parsed ends in null, and the
                 // procedure never runs.
                 cmd.Parameters.Add("@first_install_date", SqlDbType.DateTime).Value = first_install_date;

                  // Only the first row is read. Any further rows or result sets are ignored.
                  using (IDataReader dr = cmd.ExecuteReader())
                 {
                     if (dr.Read())
                     {
                         Rdapp.custno = Convert.ToString(dr["custno"]);
                         Rdapp.rd_amt = Convert.ToDouble(dr["rd_amt"]);
                         Rdapp.deposite_period = Convert.ToDouble(dr["deposite_period"]);
                         Rdapp.rd_interest = Convert.ToDouble(dr["rd_interest"]);
                         Rdapp.amt_after_maturity = Convert.ToDouble(dr["amt_after_maturity"]);
                         Rdapp.first_install_date = Convert.ToString(dr["first_install_date"]);

                     }
                     else
                     {
                         // An empty result sets the shared field to null, and that null is what
                         // the caller receives.
                         Rdapp = null;

                     }
                 }
              
             }
             catch (Exception ex)
             {
                 Rdapp = null;
             }
             finally
             {
                 cn.Close();
             }




             return Rdapp;
        
        }

        /// <summary>
        /// Lists rows from And_getOnlineRDdetail for a customer. Each row gives six columns by
        /// position: date and status as text, then Rdint, Matramt, Rdperiod and amt as numbers.
        /// </summary>
        public List<Rdon> GetApplyonline(string custno)
        {
            List<Rdon> Rdo = new List<Rdon>();
            SqlConnection cn = new SqlConnection();

            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_getOnlineRDdetail", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = custno;
                sda = new SqlDataAdapter(cmd);
                dt = new DataTable("APaging");
                sda.Fill(dt);
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    r1 = new Rdon();
                    // Columns are read by index, so the procedure must keep this column order. A
                    // reordered result would put values in the wrong properties or fail the
                    // numeric conversions, which returns null.
                    r1.date1 =Convert.ToString(dt.Rows[i][0]);
                    r1.status = Convert.ToString(dt.Rows[i][1]);
                    r1.Rdint = Convert.ToDouble(dt.Rows[i][2]);
                    r1.Matramt = Convert.ToDouble(dt.Rows[i][3]);
                    r1.Rdperiod = Convert.ToDouble(dt.Rows[i][4]);
                    r1.amt = Convert.ToDouble(dt.Rows[i][5]);

                    Rdo.Add(r1);


                }
            }
            catch (Exception ex)
            {
                Rdo = null;
            }
            finally
            {
                cn.Close();
            }

            return Rdo;
        }


        /// <summary>
        /// Passes prelamt, prelbal and newlamt for a customer to And_Savestl_loan_apply. It maps
        /// the single returned row into Stllaply1, the same field that Getstlloanapply fills, so
        /// both methods return the same object on one service instance.
        /// </summary>
        public Stlloanapplystatus Savestlloanapply(string Custno, string prelamt, string prelbal, string newlamt)
        {

            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_Savestl_loan_apply", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = Custno;
                // All three amounts go as VarChar, so this side does no numeric check. The
                // procedure receives the text exactly as given, and an empty string stays an empty
                // string.
                cmd.Parameters.Add("@prelamt", SqlDbType.VarChar).Value = prelamt;
                cmd.Parameters.Add("@prelbal", SqlDbType.VarChar).Value = prelbal;
                cmd.Parameters.Add("@newlamt", SqlDbType.VarChar).Value = newlamt;
                // Status is always sent as the text "0" from here. The caller has no argument to
                // choose it.
                cmd.Parameters.Add("@status", SqlDbType.VarChar).Value = "0";

                using (IDataReader dr = cmd.ExecuteReader())
                {

                    if (dr.Read())
                    {
                        Stllaply1.CustNo = Convert.ToString(dr["Custno"]);
                        Stllaply1.AccNo = Convert.ToString(dr["AccNo"]);
                        Stllaply1.PLoanAmt = Convert.ToDouble(dr["PLoanAmt"]);
                        Stllaply1.PLoanBalance = Convert.ToDouble(dr["PLoanBalance"]);
                        Stllaply1.ALoanAmt = Convert.ToDouble(dr["ALoanAmt"]);
                        Stllaply1.PStatus = Convert.ToString(dr["PStatus"]);
                        Stllaply1.L50P = Convert.ToString(dr["L50P"]);
                        Stllaply1.maxLoanAmt = Convert.ToDouble(dr["maxLoanAmt"]);
                    }
                    else
                    {
                        Stllaply1 = null;

                    }
                }

            }
            catch (Exception ex)
            {
                Stllaply1 = null;
            }
            finally
            {
                cn.Close();
            }




            return Stllaply1;
        }

        /// <summary>
        /// Reads one row from And_getStlDetails with the same eight columns that Savestlloanapply
        /// reads. Both methods therefore return objects of identical shape, and both write into
        /// Stllaply1.
        /// </summary>
        public Stlloanapplystatus Getstlloanapply(string custno)
        {
            
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_getStlDetails", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                // Only the customer number is sent. The row that comes back, or its absence, fully
                // decides the result.
                cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = custno;

                using (IDataReader dr = cmd.ExecuteReader())
                {

                    if (dr.Read())
                    {
                        Stllaply1.CustNo = Convert.ToString(dr["Custno"]);
                        Stllaply1.AccNo = Convert.ToString(dr["AccNo"]);
                        Stllaply1.PLoanAmt = Convert.ToDouble(dr["PLoanAmt"]);
                        Stllaply1.PLoanBalance = Convert.ToDouble(dr["PLoanBalance"]);
                        Stllaply1.ALoanAmt = Convert.ToDouble(dr["ALoanAmt"]);
                        Stllaply1.PStatus = Convert.ToString(dr["PStatus"]);
                        Stllaply1.L50P = Convert.ToString(dr["L50P"]);
                        Stllaply1.maxLoanAmt = Convert.ToDouble(dr["maxLoanAmt"]);
                    }
                    else
                    {
                        Stllaply1 = null;

                    }
                }

            }
            catch (Exception ex)
            {
                Stllaply1 = null;
            }
            finally
            {
                cn.Close();
            }




            return Stllaply1;
                

                      
        }

        /// <summary>
        /// Fetches one customer's row from And_getCustomer into the shared Cust1 field. Every
        /// column is read by name with Convert.ToString, so a NULL column becomes an empty string,
        /// not an error.
        /// </summary>
        public Customer memberdata(string custno)
        {
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_getCustomer", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = custno;

                using (IDataReader dr = cmd.ExecuteReader())
                {

                        if (dr.Read())
                        {

                            // CustNo is taken from the Acc_no column, not a column named CustNo.
                            // If the procedure does not return that name, the reader throws and
                            // the call returns null.
                            Cust1.CustNo = Convert.ToString(dr["Acc_no"]);
                            Cust1.membername = Convert.ToString(dr["membername"]);
                            Cust1.phonenumber = Convert.ToString(dr["phonenumber"]);
                            Cust1.dob1 = Convert.ToString(dr["dob1"]);
                            Cust1.retdate = Convert.ToString(dr["retdate"]);
                            Cust1.mailid = Convert.ToString(dr["mailid"]);
                            Cust1.nominee = Convert.ToString(dr["nominee"]);
                            Cust1.bankname = Convert.ToString(dr["bankname"]);
                            Cust1.bankbname = Convert.ToString(dr["bankbname"]);
                            Cust1.bankaccno = Convert.ToString(dr["bankaccno"]);
                            Cust1.bankifsc = Convert.ToString(dr["bankifsc"]);
                            // The fields from CAdd to Department are filled only here.
                            // GetPersonsDataJsons leaves them unset on the objects it builds.
                            Cust1.CAdd = Convert.ToString(dr["CAdd"]);
                            Cust1.BasicSalary = Convert.ToString(dr["BasicSalary"]);
                            Cust1.TicketNo = Convert.ToString(dr["TicketNo"]);
                            Cust1.designation = Convert.ToString(dr["designation"]);
                            Cust1.Department = Convert.ToString(dr["Department"]);
                            


                        }
                        else
                        {
                            Cust1 = null;

                        }
                }

            }
            catch (Exception ex)
            {
               Cust1 = null;
            }
            finally
            {
                cn.Close();
            }




            return Cust1;


        }

        /// <summary>
        /// Lists a customer's accounts from And_getCustomerAcc as pairs: account number from column
        /// 0 and type from column 1. Both are read as text, so NULLs become empty strings.
        /// </summary>
        public List<Accounts> GetPersonsAccJsons(string custno)
        {
            List<Accounts> Acc = new List<Accounts>();
            SqlConnection cn = new SqlConnection();

            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_getCustomerAcc", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = custno;
                sda = new SqlDataAdapter(cmd);
                dt = new DataTable("APaging");
                sda.Fill(dt);
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    Acc1 = new Accounts();
                    Acc1.Accno =Convert.ToString(dt.Rows[i][0]);
                    Acc1.AccType = Convert.ToString(dt.Rows[i][1]);
                    Acc.Add(Acc1);
                }
            }
            catch (Exception ex)
            {
                Acc = null;
            }
            finally
            {
                cn.Close();
            }

            return Acc;
     
        }

        /// <summary>
        /// Lists rows from And_getCustomersurity as Customersurity objects, reading seven text
        /// columns by position. Text reads never fail on NULL, so errors here come from the
        /// connection, the procedure, or a result with fewer than seven columns.
        /// </summary>
        public List<Customersurity> GetPersonsurityDataJsons(string custno)
        {
            List<Customersurity> CustSur = new List<Customersurity>();
            SqlConnection cn = new SqlConnection();

            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_getCustomersurity", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = custno;
                sda = new SqlDataAdapter(cmd);
                dt = new DataTable("APaging");
                sda.Fill(dt);
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    // A fresh object per row keeps list entries distinct. The shared Custsurity
                    // field ends up referring to the last row.
                    Custsurity = new Customersurity();
                    Custsurity.CustNo = Convert.ToString(dt.Rows[i][0]);
                    Custsurity.gaccno = Convert.ToString(dt.Rows[i][1]);
                    Custsurity.sname = Convert.ToString(dt.Rows[i][2]);
                    Custsurity.retdate = Convert.ToString(dt.Rows[i][3]);
                    Custsurity.stype = Convert.ToString(dt.Rows[i][4]);
                    Custsurity.acctype = Convert.ToString(dt.Rows[i][5]);
                    Custsurity.accno = Convert.ToString(dt.Rows[i][6]);
                    
                    CustSur.Add(Custsurity);
                }
            }
            catch (Exception ex)
            {
                CustSur = null;
            }
            finally
            {
                cn.Close();
            }

            return CustSur;
       
        }

        /// <summary>
        /// Uses the same mapping as GetPersonsurityDataJsons, but the rows come from
        /// And_getCustomerNominee. Because the loop bodies match, both procedures must return the
        /// same seven-column layout in the same order.
        /// </summary>
        public List<Customersurity> GetPersonnomineeDataJsons(string custno)
        {
            List<Customersurity> CustSur = new List<Customersurity>();
            SqlConnection cn = new SqlConnection();

            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_getCustomerNominee", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = custno;
                sda = new SqlDataAdapter(cmd);
                dt = new DataTable("APaging");
                sda.Fill(dt);
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    Custsurity = new Customersurity();
                    Custsurity.CustNo = Convert.ToString(dt.Rows[i][0]);
                    Custsurity.gaccno = Convert.ToString(dt.Rows[i][1]);
                    Custsurity.sname = Convert.ToString(dt.Rows[i][2]);
                    Custsurity.retdate = Convert.ToString(dt.Rows[i][3]);
                    Custsurity.stype = Convert.ToString(dt.Rows[i][4]);
                    Custsurity.acctype = Convert.ToString(dt.Rows[i][5]);
                    Custsurity.accno = Convert.ToString(dt.Rows[i][6]);

                    CustSur.Add(Custsurity);
                }
            }
            catch (Exception ex)
            {
                CustSur = null;
            }
            finally
            {
                cn.Close();
            }

            return CustSur;

        }

        /// <summary>
        /// Lists transactions for one account of a customer from And_getTran1. Each row's eleven
        /// columns are read by position into a fresh Transactions object.
        /// </summary>
        public List<Transactions> GetAccTranJsons(string Custno, string AccNo,string accType)
        {
            List<Transactions> Tran = new List<Transactions>();
            SqlConnection cn = new SqlConnection();

            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_getTran1", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = Custno;
                cmd.Parameters.Add("@accno", SqlDbType.VarChar).Value = AccNo;
                cmd.Parameters.Add("@accType", SqlDbType.VarChar).Value = accType;
                sda = new SqlDataAdapter(cmd);
                dt = new DataTable("Pagtran");
                sda.Fill(dt);
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    tran1 = new Transactions();

                    // Srno goes through Convert.ToInt32, which throws on NULL and on values
                    // outside the Int32 range. The five amount columns after the date throw on
                    // NULL as well. Any such row makes the method return null.
                    tran1.Srno = Convert.ToInt32(dt.Rows[i][0]);
                    tran1.Custno = Convert.ToString(dt.Rows[i][1]);
                    tran1.AccNo = Convert.ToString(dt.Rows[i][2]);
                    tran1.Date1 = Convert.ToString(dt.Rows[i][3]);
                    tran1.Cr1 = Convert.ToDouble(dt.Rows[i][4]);
                    tran1.Dr1 = Convert.ToDouble(dt.Rows[i][5]);
                    tran1.Bal1 = Convert.ToDouble(dt.Rows[i][6]);
                    tran1.Int1 = Convert.ToDouble(dt.Rows[i][7]);
                    tran1.LInt1 = Convert.ToDouble(dt.Rows[i][8]);
                    tran1.Ocr1 = Convert.ToDouble(dt.Rows[i][9]);
                   // Part is the only text column after the date, so a NULL there becomes an empty
                   // string and does not fail the row.
                   tran1.Part = Convert.ToString(dt.Rows[i][10]);

                    Tran.Add(tran1);
                    
                }
            }
            catch (Exception ex)
            {
               Tran = null;
            }
            finally
            {
                cn.Close();
            }

            return Tran;
        }

        /// <summary>
        /// Uses the same eleven-column mapping as GetAccTranJsons, but reads from And_getStatement
        /// and sends a from date and a to date.
        /// </summary>
        public List<Transactions> GetAccStatement(string Custno, string AccNo, string accType, string Date1, string Date2)
        {
            List<Transactions> Tran = new List<Transactions>();
            SqlConnection cn = new SqlConnection();

            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_getStatement", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = Custno;
                cmd.Parameters.Add("@accno", SqlDbType.VarChar).Value = AccNo;
                cmd.Parameters.Add("@accType", SqlDbType.VarChar).Value = accType;
                // Date1 and Date2 are text bound to DateTime parameters and parsed at execution. A
                // date that cannot be parsed throws before the procedure runs, and the method
                // returns null.
                cmd.Parameters.Add("@fdate", SqlDbType.DateTime).Value = Date1;
                cmd.Parameters.Add("@tdate", SqlDbType.DateTime).Value = Date2;   
                sda = new SqlDataAdapter(cmd);
                dt = new DataTable("Pagtran");
                sda.Fill(dt);
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    tran1 = new Transactions();

                    tran1.Srno = Convert.ToInt32(dt.Rows[i][0]);
                    tran1.Custno = Convert.ToString(dt.Rows[i][1]);
                    tran1.AccNo = Convert.ToString(dt.Rows[i][2]);
                    tran1.Date1 = Convert.ToString(dt.Rows[i][3]);
                    tran1.Cr1 = Convert.ToDouble(dt.Rows[i][4]);
                    tran1.Dr1 = Convert.ToDouble(dt.Rows[i][5]);
                    tran1.Bal1 = Convert.ToDouble(dt.Rows[i][6]);
                    tran1.Int1 = Convert.ToDouble(dt.Rows[i][7]);
                    tran1.LInt1 = Convert.ToDouble(dt.Rows[i][8]);
                    tran1.Ocr1 = Convert.ToDouble(dt.Rows[i][9]);
                    tran1.Part = Convert.ToString(dt.Rows[i][10]);

                    Tran.Add(tran1);

                }
            }
            catch (Exception ex)
            {
                Tran = null;
            }
            finally
            {
                cn.Close();
            }

            return Tran;


        }

        /// <summary>
        /// Asks sp_int_EMIChart for rows computed from a start date, the values P, R and N, and
        /// ltype. Each row is mapped to SrNo, tDate1, Cr, Dr, Balance and Inamt. No customer number
        /// is involved.
        /// </summary>
        public List<Lpaysheettran> GetLpaysheettrans(string tDate1, string Pr, string Rt, string Prd,string ltype)
        {
            List<Lpaysheettran> Lpat = new List<Lpaysheettran>();
            SqlConnection cn = new SqlConnection();

            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("sp_int_EMIChart", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@date1", SqlDbType.DateTime).Value = tDate1;
                // P, R and N are text bound as Float, and ltype is text bound as Int, all
                // converted when the command executes. Text that is not a number, or for ltype
                // text that is not a whole number, throws and the method returns null.
                cmd.Parameters.Add("@P", SqlDbType.Float).Value = Pr;
                cmd.Parameters.Add("@R", SqlDbType.Float).Value = Rt;
                cmd.Parameters.Add("@N", SqlDbType.Float).Value = Prd;
                cmd.Parameters.Add("@ltype", SqlDbType.Int).Value = ltype;

                sda = new SqlDataAdapter(cmd);
                dt = new DataTable("Lsheettran");
                sda.Fill(dt);
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    lpat = new Lpaysheettran();
                    lpat.SrNo = Convert.ToInt32(dt.Rows[i][0]);
                    lpat.tDate1 = Convert.ToString(dt.Rows[i][1]);
                    lpat.Cr = Convert.ToDouble(dt.Rows[i][2]);
                    lpat.Dr = Convert.ToDouble(dt.Rows[i][3]);
                    lpat.Balance = Convert.ToDouble(dt.Rows[i][4]);
                    lpat.Inamt = Convert.ToDouble(dt.Rows[i][5]);

                    Lpat.Add(lpat);

                }
            }
            catch (Exception ex)
            {
                Lpat = null;
            }
            finally
            {
                cn.Close();
            }

            return Lpat;
        }

        /// <summary>
        /// Returns every customer that And_getCustomer1 lists and sends no parameter. It fills
        /// eleven fields by position, ending at bankifsc, and leaves the remaining Customer fields
        /// unset.
        /// </summary>
        public List<Customer> GetPersonsDataJsons()
        {
            List<Customer> Cust = new List<Customer>();
            SqlConnection cn = new SqlConnection();

            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_getCustomer1", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                sda = new SqlDataAdapter(cmd);
                dt = new DataTable("Paging");
                sda.Fill(dt);
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    // Each row replaces the shared Cust1 field with a new object. After this call
                    // Cust1 refers to the last customer listed, and memberdata on the same
                    // instance writes into that object.
                    Cust1 = new Customer();

                    Cust1.CustNo = Convert.ToString(dt.Rows[i][0]);
                    Cust1.membername = Convert.ToString(dt.Rows[i][1]);
                    Cust1.phonenumber = Convert.ToString(dt.Rows[i][2]);
                    Cust1.dob1 = Convert.ToString(dt.Rows[i][3]);
                    Cust1.retdate = Convert.ToString(dt.Rows[i][4]);
                    Cust1.mailid = Convert.ToString(dt.Rows[i][5]);
                    Cust1.nominee = Convert.ToString(dt.Rows[i][6]);
                    Cust1.bankname = Convert.ToString(dt.Rows[i][7]);
                    Cust1.bankbname = Convert.ToString(dt.Rows[i][8]);
                    Cust1.bankaccno = Convert.ToString(dt.Rows[i][9]);
                    Cust1.bankifsc = Convert.ToString(dt.Rows[i][10]);

                    Cust.Add(Cust1);
                }
            }
            catch (Exception ex)
            {
                Cust = null;
            }
            finally
            {
                cn.Close();
            }

            return Cust;

        }

        /// <summary>
        /// Checks a login name and password through And_verifyLogin. A returned row means the pair
        /// was accepted and yields the customer number and mobile number in c1. No row, or any
        /// error, yields null.
        /// </summary>
        public CustomerNo IsValidUser(string userid, string password)
        {
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;

            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_verifyLogin", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@Lname", SqlDbType.VarChar).Value = userid;
                cmd.Parameters.Add("@LPass", SqlDbType.VarChar).Value = password;
                // CustNo is sent as the fixed text "0". The customer number that is returned comes
                // from the result row, not from this parameter.
                cmd.Parameters.Add("@CustNo", SqlDbType.VarChar).Value ="0";


                using (IDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        c1.CustNo = Convert.ToString(dr["Custno"]);
                        c1.Mobno = Convert.ToString(dr["MobNo"]);
                    }
                    else
                    {
                        c1 = null;

                    }
                }

            }
            catch (Exception ex)
            {
                c1 = null;
            }
            finally
            {
                cn.Close();
            }




            return c1;
        }

        /// <summary>
        /// Passes the login name, current password, new password and customer number to
        /// And_ChangePass. A returned row signals success, and only CustNo is copied from it into
        /// the shared c1 object. Any Mobno set by an earlier call on this instance stays in place.
        /// </summary>
        public CustomerNo ChangePass(string custno,string userid, string password,string npassword)
        {
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;

            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_ChangePass", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@Lname", SqlDbType.VarChar).Value = userid;
                cmd.Parameters.Add("@LPass", SqlDbType.VarChar).Value = password;
                cmd.Parameters.Add("@NPass", SqlDbType.VarChar).Value = npassword;
                cmd.Parameters.Add("@CustNo", SqlDbType.VarChar).Value = custno;


                using (IDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        c1.CustNo = Convert.ToString(dr["Custno"]);
                        
                    }
                    else
                    {
                        c1 = null;

                    }
                }

            }
            catch (Exception ex)
            {
                c1 = null;
            }
            finally
            {
                cn.Close();
            }




            return c1;
        }

        /// <summary>
        /// Reads a customer's stored CustNo, OTP value and IMEIno column from And_getCustomerOTP
        /// into the shared Custotp field.
        /// </summary>
        public CustomerOTP memberOTP(string custno)
        {
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_getCustomerOTP", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = custno;

                using (IDataReader dr = cmd.ExecuteReader())
                {

                    if (dr.Read())
                    {

                        Custotp.CustNo = Convert.ToString(dr["CustNo"]);
                        // The OTP column is converted with ToInt64, so a NULL there, or text that
                        // is not a whole number, throws and the method returns null.
                        Custotp.custOTP = Convert.ToInt64(dr["OTP"]);
                        // MobNo is filled from the IMEIno column, so the property holds whatever
                        // that column stores.
                        Custotp.MobNo = Convert.ToString(dr["IMEIno"]);
                    }
                    else
                    {
                        Custotp = null;

                    }
                }

            }
            catch (Exception ex)
            {
                Custotp = null;
            }
            finally
            {
                cn.Close();
            }




            return Custotp;

        }

        /// <summary>
        /// Verifies a login name and code through And_verifyLoginOTP. A returned row puts the
        /// customer number into c1otp. Otherwise the result is null.
        /// </summary>
        public CustomerNoOTP IsValidUserOTP(string userid, string otpcode)
        {
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;

            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_verifyLoginOTP", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@Lname", SqlDbType.VarChar).Value = userid;
                // otpcode is text bound to a BigInt parameter and converted at execution. Text
                // that is not a whole number throws and the method returns null before the
                // procedure can compare anything.
                cmd.Parameters.Add("@LOTP", SqlDbType.BigInt).Value = otpcode;
                // As in IsValidUser, CustNo is sent as "0". The matched customer comes back in the
                // row.
                cmd.Parameters.Add("@CustNo", SqlDbType.VarChar).Value = "0";


                using (IDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        c1otp.CustNoOTP = Convert.ToString(dr["Custno"]);
                    }
                    else
                    {
                        c1otp = null;

                    }
                }

            }
            catch (Exception ex)
            {
                c1otp = null;
            }
            finally
            {
                cn.Close();
            }




            return c1otp;
        }

        /// <summary>
        /// Calls And_verifyLoginsendmess with a mobile number and a customer number, both declared
        /// as VarChar of size 50. It copies the returned Custno and MobNo into c1.
        /// </summary>
        public CustomerNo IsValidUsersendOTP(string userid,string MobNo)
        {
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;

            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_verifyLoginsendmess", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@MobNo", SqlDbType.VarChar,50).Value = MobNo;
                cmd.Parameters.Add("@CustNo", SqlDbType.VarChar,50).Value = userid;


                using (IDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        c1.CustNo = Convert.ToString(dr["Custno"]);
                        c1.Mobno = Convert.ToString(dr["MobNo"]);
                    }
                    else
                    {
                        c1 = null;

                    }
                }

            }
            catch (Exception ex)
            {
                c1 = null;
            }
            finally
            {
                cn.Close();
            }




            return c1;
        }

        ///////////////////////////////G1 g2 Otp
        public CustomerNo G1sendOTP(string userid)
        {
            // Runs And_sendG1otp for a customer number and reads back CustNo and Mob. Mob goes
            // into the Mob property of c1, not into Mobno as in IsValidUser.
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;

            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_sendG1otp", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@CustNo", SqlDbType.VarChar, 50).Value = userid;


                using (IDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        c1.CustNo = Convert.ToString(dr["CustNo"]);
                        c1.Mob = Convert.ToString(dr["Mob"]);
                    }
                    else
                    {
                        c1 = null;

                    }
                }

            }
            catch (Exception ex)
            {
                c1 = null;
            }
            finally
            {
                cn.Close();
            }




            return c1;
        }

        /// <summary>
        /// Works like G1sendOTP but calls And_sendG2otp. Both methods write into the same c1 field,
        /// so their results share one object on an instance.
        /// </summary>
        public CustomerNo G2sendOTP(string userid)
        {
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;

            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_sendG2otp", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@CustNo", SqlDbType.VarChar, 50).Value = userid;


                using (IDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        c1.CustNo = Convert.ToString(dr["CustNo"]);
                        c1.Mob = Convert.ToString(dr["Mob"]);
                    }
                    else
                    {
                        c1 = null;

                    }
                }

            }
            catch (Exception ex)
            {
                c1 = null;
            }
            finally
            {
                cn.Close();
            }




            return c1;
        }

     
        /// <summary>
        /// Verifies a code against a mobile number and a customer number through And_verifyuserOTP.
        /// LOTP is text bound to BigInt, so non-numeric text ends in null. A returned row puts the
        /// customer number into c1otp.
        /// </summary>
        public CustomerNoOTP IsValidrUserOTP(string MobNo, string LOTP, string CustNo)
        {
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;

            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_verifyuserOTP", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@MobNo", SqlDbType.VarChar).Value = MobNo;
                cmd.Parameters.Add("@LOTP", SqlDbType.BigInt).Value = LOTP;
                cmd.Parameters.Add("@CustNo", SqlDbType.VarChar).Value = CustNo;


                using (IDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        c1otp.CustNoOTP = Convert.ToString(dr["Custno"]);
                    }
                    else
                    {
                        c1otp = null;

                    }
                }

            }
            catch (Exception ex)
            {
                c1otp = null;
            }
            finally
            {
                cn.Close();
            }




            return c1otp;
        }

       /// <summary>
       /// Checks a code for a customer with And_verifyG1otp. On a returned row it copies five
       /// columns into c1otp: Custno, Status, stlamt, astatus, and the r1 column into R1.
       /// </summary>
       public CustomerNoOTP G1VerifyOTP(string LOTP, string CustNo)
        {
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;

            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_verifyG1otp", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                
                cmd.Parameters.Add("@LOTP", SqlDbType.BigInt).Value = LOTP;
                cmd.Parameters.Add("@CustNo", SqlDbType.VarChar).Value = CustNo;


                using (IDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        // All five reads use Convert.ToString, so NULL columns become empty
                        // strings. A missing column name throws and yields null.
                        c1otp.CustNoOTP = Convert.ToString(dr["Custno"]);
                        c1otp.Status = Convert.ToString(dr["Status"]);
                        c1otp.stlamt = Convert.ToString(dr["stlamt"]);
                        c1otp.astatus = Convert.ToString(dr["astatus"]);
                        c1otp.R1 = Convert.ToString(dr["r1"]);
                    }
                    else
                    {
                        c1otp = null;

                    }
                }

            }
            catch (Exception ex)
            {
                c1otp = null;
            }
            finally
            {
                cn.Close();
            }




            return c1otp;
        }

         /// <summary>
         /// Mirrors G1VerifyOTP but calls And_verifyG2otp. Both write into c1otp and read the same
         /// five column names, so both procedures must return those names.
         /// </summary>
         public CustomerNoOTP G2VerifyOTP(string LOTP, string CustNo)
        {
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;

            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_verifyG2otp", cn);
                cmd.CommandType = CommandType.StoredProcedure;
              
                cmd.Parameters.Add("@LOTP", SqlDbType.BigInt).Value = LOTP;
                cmd.Parameters.Add("@CustNo", SqlDbType.VarChar).Value = CustNo;


                using (IDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        c1otp.CustNoOTP = Convert.ToString(dr["Custno"]);
                        c1otp.Status = Convert.ToString(dr["Status"]);
                        c1otp.stlamt = Convert.ToString(dr["stlamt"]);
                        c1otp.astatus = Convert.ToString(dr["astatus"]);
                        c1otp.R1 = Convert.ToString(dr["r1"]);
                    }
                    else
                    {
                        c1otp = null;

                    }
                }

            }
            catch (Exception ex)
            {
                c1otp = null;
            }
            finally
            {
                cn.Close();
            }




            return c1otp;
        }

         /// <summary>
         /// Same two-column account listing as GetPersonsAccJsons, but the source is
         /// And_getCustomerAccmdep.
         /// </summary>
         public List<Accounts> GetPersonsAccJsonsmdep(string custno)
         {
             List<Accounts> Acc = new List<Accounts>();
             SqlConnection cn = new SqlConnection();

             cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
             try
             {
                 cn.Open();
                 SqlCommand cmd = new SqlCommand("And_getCustomerAccmdep", cn);
                 cmd.CommandType = CommandType.StoredProcedure;
                 cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = custno;
                 sda = new SqlDataAdapter(cmd);
                 dt = new DataTable("APaging");
                 sda.Fill(dt);
                 for (int i = 0; i < dt.Rows.Count; i++)
                 {

                     Acc1 = new Accounts();
                     Acc1.Accno = Convert.ToString(dt.Rows[i][0]);
                     Acc1.AccType = Convert.ToString(dt.Rows[i][1]);
                     Acc.Add(Acc1);
                 }
             }
             catch (Exception ex)
             {
                 Acc = null;
             }
             finally
             {
                 cn.Close();
             }

             return Acc;

         }

         /// <summary>
         /// Lists rows from And_getCustomerAccmrd as Accounts1 objects with five columns by
         /// position: Accno, date1, amt, date2 and AccType. Only amt is numeric, so a NULL amt in
         /// any row makes the result null.
         /// </summary>
         public List<Accounts1> GetPersonsAccJsonsmrd(string custno)
         {
             List<Accounts1> Acc = new List<Accounts1>();
             SqlConnection cn = new SqlConnection();

             cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
             try
             {
                 cn.Open();
                 SqlCommand cmd = new SqlCommand("And_getCustomerAccmrd", cn);
                 cmd.CommandType = CommandType.StoredProcedure;
                 cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = custno;
                 sda = new SqlDataAdapter(cmd);
                 dt = new DataTable("APaging");
                 sda.Fill(dt);
                 for (int i = 0; i < dt.Rows.Count; i++)
                 {

                     // These positions must match the procedure's column order. GetAccdetails
                     // fills the same properties by column name instead, so the two mappings are
                     // kept in step separately.
                     Acc2 = new Accounts1();
                     Acc2.Accno = Convert.ToString(dt.Rows[i][0]);
                     Acc2.date1 = Convert.ToString(dt.Rows[i][1]);
                     Acc2.amt = Convert.ToDouble(dt.Rows[i][2]);
                     Acc2.date2 = Convert.ToString(dt.Rows[i][3]);
                     Acc2.AccType = Convert.ToString(dt.Rows[i][4]);
                     Acc.Add(Acc2);
                 }
             }
             catch (Exception ex)
             {
                 Acc = null;
             }
             finally
             {
                 cn.Close();
             }

             return Acc;

         }

         /// <summary>
         /// Same mapping as GetPersonsAccJsonsmrd, with And_getCustomerAccmfd as the source.
         /// </summary>
         public List<Accounts1> GetPersonsAccJsonsmfd(string custno)
         {
             List<Accounts1> Acc = new List<Accounts1>();
             SqlConnection cn = new SqlConnection();

             cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
             try
             {
                 cn.Open();
                 SqlCommand cmd = new SqlCommand("And_getCustomerAccmfd", cn);
                 cmd.CommandType = CommandType.StoredProcedure;
                 cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = custno;
                 sda = new SqlDataAdapter(cmd);
                 dt = new DataTable("APaging");
                 sda.Fill(dt);
                 for (int i = 0; i < dt.Rows.Count; i++)
                 {

                     Acc2 = new Accounts1();
                     Acc2.Accno = Convert.ToString(dt.Rows[i][0]);
                     Acc2.date1 = Convert.ToString(dt.Rows[i][1]);
                     Acc2.amt = Convert.ToDouble(dt.Rows[i][2]);
                     Acc2.date2 = Convert.ToString(dt.Rows[i][3]);
                     Acc2.AccType = Convert.ToString(dt.Rows[i][4]);
                     Acc.Add(Acc2);
                 }
             }
             catch (Exception ex)
             {
                 Acc = null;
             }
             finally
             {
                 cn.Close();
             }

             return Acc;

         }
         /// <summary>
         /// Same mapping as GetPersonsAccJsonsmrd, with And_getCustomerAccmloan as the source.
         /// </summary>
         public List<Accounts1> GetPersonsAccJsonsmloan(string custno)
         {
             List<Accounts1> Acc = new List<Accounts1>();
             SqlConnection cn = new SqlConnection();

             cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
             try
             {
                 cn.Open();
                 SqlCommand cmd = new SqlCommand("And_getCustomerAccmloan", cn);
                 cmd.CommandType = CommandType.StoredProcedure;
                 cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = custno;
                 sda = new SqlDataAdapter(cmd);
                 dt = new DataTable("APaging");
                 sda.Fill(dt);
                 for (int i = 0; i < dt.Rows.Count; i++)
                 {

                     Acc2 = new Accounts1();
                     Acc2.Accno = Convert.ToString(dt.Rows[i][0]);
                     Acc2.date1 = Convert.ToString(dt.Rows[i][1]);
                     Acc2.amt = Convert.ToDouble(dt.Rows[i][2]);
                     Acc2.date2 = Convert.ToString(dt.Rows[i][3]);
                     Acc2.AccType = Convert.ToString(dt.Rows[i][4]);
                     Acc.Add(Acc2);
                 }
             }
             catch (Exception ex)
             {
                 Acc = null;
             }
             finally
             {
                 cn.Close();
             }

             return Acc;

         }

         /// <summary>
         /// Reads nine columns by name for one account from And_getCustomerAccDetails. The customer
         /// number, account number and type are all sent as text.
         /// </summary>
         public Accounts1 GetAccdetails(string Custno,string Accno,string acctype)
         {
             // A fresh Accounts1 is assigned here at the start of each call. The returned object
             // is never the one a list method last added to its result.
             Acc2 = new Accounts1();

             SqlConnection cn = new SqlConnection();
             cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
             try
             {
                 cn.Open();
                 SqlCommand cmd = new SqlCommand("And_getCustomerAccDetails", cn);
                 cmd.CommandType = CommandType.StoredProcedure;
                 cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = Custno;
                 cmd.Parameters.Add("@accno", SqlDbType.VarChar).Value = Accno;
                 cmd.Parameters.Add("@accType", SqlDbType.VarChar).Value = acctype;

                 using (IDataReader dr = cmd.ExecuteReader())
                 {

                     if (dr.Read())
                     {

                         Acc2.Accno = Convert.ToString(dr["Accno"]);
                         Acc2.date1 = Convert.ToString(dr["date1"]);
                         Acc2.amt = Convert.ToDouble(dr["amt"]);
                         Acc2.intrate = Convert.ToDouble(dr["intrate"]);
                         Acc2.AccPeriod = Convert.ToString(dr["AccPeriod"]);
                         Acc2.AccPScale = Convert.ToString(dr["AccPScale"]);
                         Acc2.date2 = Convert.ToString(dr["date2"]);
                         Acc2.MaturityAmt = Convert.ToString(dr["MaturityAmt"]);
                         Acc2.AccType = Convert.ToString(dr["acctype"]);

                     }
                     else
                     {
                         Acc2 = null;

                     }
                 }

             }
             catch (Exception ex)
             {
                 Acc2 = null;
             }
             finally
             {
                 cn.Close();
             }




             return Acc2;


         }

         /// <summary>
         /// Lists id and url pairs from And_getimagelist for a customer. id uses ToInt32, so a NULL
         /// or out-of-range id in any row turns the whole result into null.
         /// </summary>
         public List<Urlimg> GetImageUrls(string custno)
         {
             List<Urlimg> Im = new List<Urlimg>();
             SqlConnection cn = new SqlConnection();

             cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
             try
             {
                 cn.Open();
                 SqlCommand cmd = new SqlCommand("And_getimagelist", cn);
                 cmd.CommandType = CommandType.StoredProcedure;
                 cmd.Parameters.Add("@custno", SqlDbType.VarChar).Value = custno;
                 sda = new SqlDataAdapter(cmd);
                 dt = new DataTable("APaging");
                 sda.Fill(dt);
                 for (int i = 0; i < dt.Rows.Count; i++)
                 {

                     Im1 = new Urlimg();
                     Im1.id = Convert.ToInt32(dt.Rows[i][0]);
                     Im1.url = Convert.ToString(dt.Rows[i][1]);
                     Im.Add(Im1);
                 }
             }
             catch (Exception ex)
             {
                 Im = null;
             }
             finally
             {
                 cn.Close();
             }

             return Im;


         }

         /// <summary>
         /// Takes no parameter and reuses the Accounts type for rows from And_getdocumentlist.
         /// Column 0 goes into Accno and column 1 into AccType, whatever those columns hold.
         /// </summary>
         public List<Accounts> GetDocumentList()
         {
             List<Accounts> Acc = new List<Accounts>();
             SqlConnection cn = new SqlConnection();

             cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
             try
             {
                 cn.Open();
                 SqlCommand cmd = new SqlCommand("And_getdocumentlist", cn);
                 cmd.CommandType = CommandType.StoredProcedure;
                 sda = new SqlDataAdapter(cmd);
                 dt = new DataTable("APaging");
                 sda.Fill(dt);
                 for (int i = 0; i < dt.Rows.Count; i++)
                 {

                     Acc1 = new Accounts();
                     Acc1.Accno = Convert.ToString(dt.Rows[i][0]);
                     Acc1.AccType = Convert.ToString(dt.Rows[i][1]);
                     Acc.Add(Acc1);
                 }
             }
             catch (Exception ex)
             {
                 Acc = null;
             }
             finally
             {
                 cn.Close();
             }

             return Acc;

         }

        /// <summary>
        /// Builds ledger rows from And_acctotalledger. Each row gives a serial number and a date,
        /// then twelve numeric columns by position ending in total.
        /// </summary>
        public List<Custtledger> GetAccTotalLedger(string Custno)
        {
            List<Custtledger> Cttle = new List<Custtledger>();
            SqlConnection cn = new SqlConnection();

            cn.ConnectionString = ConfigurationManager.ConnectionStrings["B40ConnectionString"].ConnectionString;
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("And_acctotalledger", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                // The customer number is bound to a parameter named @acc_no, so the procedure
                // receives it under that name.
                cmd.Parameters.Add("@acc_no", SqlDbType.VarChar).Value = Custno;
                sda = new SqlDataAdapter(cmd);
                dt = new DataTable("custledgr");
                sda.Fill(dt);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    
                    cttl = new Custtledger();

                    cttl.srno = Convert.ToInt32(dt.Rows[i][0]);
                    cttl.date1 = Convert.ToString(dt.Rows[i][1]);
                    cttl.vargani = Convert.ToDouble(dt.Rows[i][2]);
                    cttl.share = Convert.ToDouble(dt.Rows[i][3]);
                    cttl.slp = Convert.ToDouble(dt.Rows[i][4]);
                    cttl.sli = Convert.ToDouble(dt.Rows[i][5]);
                    cttl.ilp = Convert.ToDouble(dt.Rows[i][6]);
                    cttl.ili = Convert.ToDouble(dt.Rows[i][7]);
                    cttl.elp = Convert.ToDouble(dt.Rows[i][8]);
                    cttl.eli = Convert.ToDouble(dt.Rows[i][9]);
                    cttl.rd = Convert.ToDouble(dt.Rows[i][10]);
                    cttl.rdd = Convert.ToDouble(dt.Rows[i][11]);
                    cttl.skm = Convert.ToDouble(dt.Rows[i][12]);
                    // total is taken from the procedure as given. Nothing here adds up the other
                    // columns to check it.
                    cttl.total = Convert.ToDouble(dt.Rows[i][13]);
                    
                    Cttle.Add(cttl);
                }
            }
            catch (Exception ex)
            {
                Cttle = null;
            }
            finally
            {
                cn.Close();
            }

            return Cttle;

        }

    }
}

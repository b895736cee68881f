/*
 * Get blocks on the HTTP call and parses the body, so a null reply gives a RootElement of kind
 * Null. Sql opens a new connection for each call, binds its extra arguments as @p0, @p1 and so on,
 * and returns the first value of the first row. Parallel runs are turned off because all test
 * classes write to the same tables.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
    /// <summary>
    /// The running service, called over HTTP as the app calls it, and its MariaDB database, where
    /// each test sets up its own rows.
    /// </summary>
    public static class Backend
    {
        /// <summary>
        /// The default base ends in a slash, so relative paths such as memberdata/5101 are appended
        /// to it instead of replacing its last segment.
        /// </summary>
        static readonly HttpClient Http = new HttpClient { BaseAddress = new Uri(Environment.GetEnvironmentVariable("B40_SERVICE") ?? "http://localhost:8080/PersonsService/") };
        static readonly string MariaDb = Environment.GetEnvironmentVariable("B40_MARIADB") ?? "Server=localhost;Port=3307;User ID=b40;Password=b40;Database=b40";

        public static JsonElement Get(string path)
        {
            return JsonDocument.Parse(Http.GetStringAsync(path).Result).RootElement;
        }

        public static object Sql(string sql, params object[] values)
        {
            using (MySqlConnection cn = new MySqlConnection(MariaDb))
            {
                cn.Open();
                MySqlCommand cmd = new MySqlCommand(sql, cn);
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                }
                return cmd.ExecuteScalar();
            }
        }

        public static void Member(string custno, string name, string phone)
        {
            Sql("REPLACE INTO members (Acc_no, membername, phonenumber, dob1, retdate) VALUES (@p0, @p1, @p2, '1980-05-02', '2040-05-31')", custno, name, phone);
        }
    }
}

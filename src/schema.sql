-- Back end's database for MariaDB: the tables and the stored procedures that PersonsService calls
-- (through the SQL Server stand-in in stubs/). Loaded by scripts/start.sh into an empty database.
-- Parameters keep PersonsService's names; as MariaDB reads a bare name as the parameter, the
-- procedures name every column through its table's alias.

CREATE TABLE members (
    Acc_no VARCHAR(20) PRIMARY KEY,
    membername VARCHAR(100) NOT NULL,
    phonenumber VARCHAR(20),
    dob1 DATE,
    retdate DATE,
    mailid VARCHAR(100),
    nominee VARCHAR(100),
    bankname VARCHAR(100),
    bankbname VARCHAR(100),
    bankaccno VARCHAR(30),
    bankifsc VARCHAR(20),
    CAdd VARCHAR(200),
    BasicSalary DECIMAL(12,2),
    TicketNo VARCHAR(20),
    designation VARCHAR(50),
    Department VARCHAR(50)
);

-- LPass holds SHA2(password, 256).
CREATE TABLE logins (
    Lname VARCHAR(50) PRIMARY KEY,
    LPass CHAR(64) NOT NULL,
    CustNo VARCHAR(20) NOT NULL
);

-- A member's pending one-time code and the number it went to.
CREATE TABLE member_otps (
    CustNo VARCHAR(20) PRIMARY KEY,
    OTP INT NOT NULL,
    MobNo VARCHAR(20)
);

-- Guarantor rows: member gaccno stands guarantor (stype G1 or G2) for loan accno of member CustNo.
CREATE TABLE guarantors (
    CustNo VARCHAR(20) NOT NULL,
    gaccno VARCHAR(20) NOT NULL,
    stype VARCHAR(2) NOT NULL,
    acctype VARCHAR(10) NOT NULL,
    accno VARCHAR(20) NOT NULL,
    PRIMARY KEY (CustNo, stype, acctype, accno)
);

CREATE TABLE documents (
    id INT AUTO_INCREMENT PRIMARY KEY,
    title VARCHAR(200) NOT NULL,
    link VARCHAR(500) NOT NULL
);

CREATE TABLE images (
    id INT AUTO_INCREMENT PRIMARY KEY,
    CustNo VARCHAR(20) NOT NULL,
    url VARCHAR(500) NOT NULL
);

-- kind: deposit, RD, FD or loan; date1 opens the account, date2 is its maturity or closing date;
-- AccPeriod counts in AccPScale (M months, D days, Y years).
CREATE TABLE accounts (
    AccType VARCHAR(10) NOT NULL,
    Accno VARCHAR(20) NOT NULL,
    CustNo VARCHAR(20) NOT NULL,
    kind VARCHAR(10) NOT NULL,
    date1 DATE,
    amt DECIMAL(14,2) NOT NULL DEFAULT 0,
    intrate DECIMAL(6,2) NOT NULL DEFAULT 0,
    AccPeriod INT,
    AccPScale VARCHAR(2),
    date2 DATE,
    MaturityAmt DECIMAL(14,2),
    live TINYINT NOT NULL DEFAULT 1,
    PRIMARY KEY (AccType, Accno)
);

CREATE TABLE transactions (
    id INT AUTO_INCREMENT PRIMARY KEY,
    AccType VARCHAR(10) NOT NULL,
    Accno VARCHAR(20) NOT NULL,
    Date1 DATE NOT NULL,
    Cr1 DECIMAL(14,2) NOT NULL DEFAULT 0,
    Dr1 DECIMAL(14,2) NOT NULL DEFAULT 0,
    `Int1` DECIMAL(14,2) NOT NULL DEFAULT 0,
    LInt1 DECIMAL(14,2) NOT NULL DEFAULT 0,
    Ocr1 DECIMAL(14,2) NOT NULL DEFAULT 0,
    Part VARCHAR(200)
);

-- Each account's transactions in date order, numbered, with the balance running from the first.
CREATE VIEW account_transactions AS
SELECT ROW_NUMBER() OVER (PARTITION BY t.AccType, t.Accno ORDER BY t.Date1, t.id) AS Srno, a.CustNo AS Custno, t.Accno AS AccNo, t.Date1, t.Cr1, t.Dr1,
       SUM(t.Cr1 - t.Dr1) OVER (PARTITION BY t.AccType, t.Accno ORDER BY t.Date1, t.id ROWS UNBOUNDED PRECEDING) AS Bal1,
       t.`Int1`, t.LInt1, t.Ocr1, t.Part, t.AccType
FROM transactions t JOIN accounts a ON a.AccType = t.AccType AND a.Accno = t.Accno;

-- A member's ledger, one row per month (date1, its first day), by head.
CREATE TABLE ledger (
    CustNo VARCHAR(20) NOT NULL,
    date1 DATE NOT NULL,
    vargani DECIMAL(14,2) NOT NULL DEFAULT 0,
    share DECIMAL(14,2) NOT NULL DEFAULT 0,
    slp DECIMAL(14,2) NOT NULL DEFAULT 0,
    sli DECIMAL(14,2) NOT NULL DEFAULT 0,
    ilp DECIMAL(14,2) NOT NULL DEFAULT 0,
    ili DECIMAL(14,2) NOT NULL DEFAULT 0,
    elp DECIMAL(14,2) NOT NULL DEFAULT 0,
    eli DECIMAL(14,2) NOT NULL DEFAULT 0,
    rd DECIMAL(14,2) NOT NULL DEFAULT 0,
    rdd DECIMAL(14,2) NOT NULL DEFAULT 0,
    skm DECIMAL(14,2) NOT NULL DEFAULT 0,
    PRIMARY KEY (CustNo, date1)
);

-- Online RD applications; status starts as Pending.
CREATE TABLE rd_applications (
    id INT AUTO_INCREMENT PRIMARY KEY,
    custno VARCHAR(20) NOT NULL,
    rd_amt DOUBLE NOT NULL,
    deposite_period DOUBLE NOT NULL,
    rd_interest DOUBLE NOT NULL,
    amt_after_maturity DOUBLE NOT NULL,
    first_install_date DATE,
    status VARCHAR(20) NOT NULL DEFAULT 'Pending'
);

-- The account type of short-term loans and the most a member may borrow on one.
CREATE TABLE stl_limit (
    AccType VARCHAR(10) PRIMARY KEY,
    maxLoanAmt DECIMAL(14,2) NOT NULL
);
INSERT INTO stl_limit VALUES ('STL', 50000);

-- A member's short-term loan application (one at a time); status '0' until both guarantors consent, then '1'.
CREATE TABLE stl_applications (
    CustNo VARCHAR(20) PRIMARY KEY,
    prelamt DOUBLE NOT NULL,
    prelbal DOUBLE NOT NULL,
    newlamt DOUBLE NOT NULL,
    status VARCHAR(2) NOT NULL
);

-- A guarantor's (G1 or G2) pending consent code for a member's application, and the consent.
CREATE TABLE stl_consents (
    CustNo VARCHAR(20) NOT NULL,
    stype VARCHAR(2) NOT NULL,
    OTP INT,
    Mob VARCHAR(20),
    consented TINYINT NOT NULL DEFAULT 0,
    PRIMARY KEY (CustNo, stype)
);

-- A member's live short-term loan (its transactions are its repayments, Cr1), pending application and limit.
CREATE VIEW stl_details AS
SELECT x.Custno, x.AccNo, x.PLoanAmt, x.PLoanBalance, x.ALoanAmt, x.PStatus,
       IF(x.PLoanAmt - x.PLoanBalance >= x.PLoanAmt / 2, 'Y', 'N') AS L50P, x.maxLoanAmt
FROM (
    SELECT m.Acc_no AS Custno, COALESCE(a.Accno, '') AS AccNo, COALESCE(a.amt, 0) AS PLoanAmt,
           COALESCE(a.amt - (SELECT COALESCE(SUM(t.Cr1), 0) FROM transactions t WHERE t.AccType = a.AccType AND t.Accno = a.Accno), 0) AS PLoanBalance,
           COALESCE(s.newlamt, 0) AS ALoanAmt, COALESCE(s.status, '') AS PStatus, l.maxLoanAmt
    FROM members m
    JOIN stl_limit l
    LEFT JOIN accounts a ON a.CustNo = m.Acc_no AND a.AccType = l.AccType AND a.live = 1
    LEFT JOIN stl_applications s ON s.CustNo = m.Acc_no
) x;

DELIMITER $$

CREATE PROCEDURE new_member_otp(custno VARCHAR(20), mobno VARCHAR(20))
BEGIN
    REPLACE INTO member_otps (CustNo, OTP, MobNo) VALUES (custno, FLOOR(100000 + RAND() * 900000), mobno);
END$$

CREATE PROCEDURE And_verifyLogin(Lname VARCHAR(50), LPass VARCHAR(100), CustNo VARCHAR(20))
BEGIN
    DECLARE v_custno VARCHAR(20);
    DECLARE v_mobno VARCHAR(20);
    SELECT l.CustNo, m.phonenumber INTO v_custno, v_mobno
    FROM logins l JOIN members m ON m.Acc_no = l.CustNo
    WHERE l.Lname = Lname AND l.LPass = SHA2(LPass, 256);
    IF v_custno IS NOT NULL THEN
        CALL new_member_otp(v_custno, v_mobno);
    END IF;
    SELECT v_custno AS Custno, v_mobno AS MobNo FROM DUAL WHERE v_custno IS NOT NULL;
END$$

CREATE PROCEDURE And_verifyLoginOTP(Lname VARCHAR(50), LOTP BIGINT, CustNo VARCHAR(20))
BEGIN
    DECLARE v_custno VARCHAR(20);
    SELECT o.CustNo INTO v_custno
    FROM logins l JOIN member_otps o ON o.CustNo = l.CustNo
    WHERE l.Lname = Lname AND o.OTP = LOTP;
    DELETE FROM member_otps WHERE member_otps.CustNo = v_custno;
    SELECT v_custno AS Custno FROM DUAL WHERE v_custno IS NOT NULL;
END$$

CREATE PROCEDURE And_verifyLoginsendmess(MobNo VARCHAR(50), CustNo VARCHAR(50))
BEGIN
    DECLARE v_found INT;
    SELECT COUNT(*) INTO v_found FROM members m WHERE m.Acc_no = CustNo AND m.phonenumber = MobNo;
    IF v_found > 0 THEN
        CALL new_member_otp(CustNo, MobNo);
    END IF;
    SELECT CustNo AS Custno, MobNo FROM DUAL WHERE v_found > 0;
END$$

CREATE PROCEDURE And_verifyuserOTP(MobNo VARCHAR(50), LOTP BIGINT, CustNo VARCHAR(50))
BEGIN
    DECLARE v_used INT;
    DELETE FROM member_otps WHERE member_otps.CustNo = CustNo AND member_otps.OTP = LOTP AND member_otps.MobNo = MobNo;
    SET v_used = ROW_COUNT();
    SELECT CustNo AS Custno FROM DUAL WHERE v_used > 0;
END$$

CREATE PROCEDURE And_getCustomerOTP(custno VARCHAR(50))
BEGIN
    SELECT o.CustNo, o.OTP, o.MobNo AS IMEIno FROM member_otps o WHERE o.CustNo = custno;
END$$

CREATE PROCEDURE And_ChangePass(Lname VARCHAR(50), LPass VARCHAR(100), NPass VARCHAR(100), CustNo VARCHAR(20))
BEGIN
    DECLARE v_changed INT;
    UPDATE logins l SET l.LPass = SHA2(NPass, 256)
    WHERE l.Lname = Lname AND l.CustNo = CustNo AND l.LPass = SHA2(LPass, 256);
    SET v_changed = ROW_COUNT();
    SELECT CustNo AS Custno FROM DUAL WHERE v_changed > 0;
END$$

CREATE PROCEDURE And_getCustomer1()
BEGIN
    SELECT m.Acc_no, m.membername, m.phonenumber, m.dob1, m.retdate, m.mailid, m.nominee, m.bankname, m.bankbname, m.bankaccno, m.bankifsc
    FROM members m ORDER BY m.Acc_no;
END$$

CREATE PROCEDURE And_getCustomer(custno VARCHAR(50))
BEGIN
    SELECT m.Acc_no, m.membername, m.phonenumber, m.dob1, m.retdate, m.mailid, m.nominee, m.bankname, m.bankbname, m.bankaccno, m.bankifsc,
           m.CAdd, m.BasicSalary, m.TicketNo, m.designation, m.Department
    FROM members m WHERE m.Acc_no = custno;
END$$

CREATE PROCEDURE And_getCustomersurity(custno VARCHAR(50))
BEGIN
    SELECT g.CustNo, g.gaccno, m.membername AS sname, m.retdate, g.stype, g.acctype, g.accno
    FROM guarantors g JOIN members m ON m.Acc_no = g.gaccno
    WHERE g.CustNo = custno ORDER BY g.accno, g.stype;
END$$

CREATE PROCEDURE And_getCustomerNominee(custno VARCHAR(50))
BEGIN
    SELECT g.CustNo, g.gaccno, m.membername AS sname, m.retdate, g.stype, g.acctype, g.accno
    FROM guarantors g JOIN members m ON m.Acc_no = g.CustNo
    WHERE g.gaccno = custno ORDER BY g.CustNo, g.accno;
END$$

CREATE PROCEDURE And_getdocumentlist()
BEGIN
    SELECT d.title, d.link FROM documents d ORDER BY d.id;
END$$

CREATE PROCEDURE And_getimagelist(custno VARCHAR(50))
BEGIN
    SELECT i.id, i.url FROM images i WHERE i.CustNo = custno ORDER BY i.id;
END$$

CREATE PROCEDURE And_getCustomerAcc(custno VARCHAR(50))
BEGIN
    SELECT a.Accno, a.AccType FROM accounts a WHERE a.CustNo = custno ORDER BY a.AccType, a.Accno;
END$$

CREATE PROCEDURE And_getliveacclist(custno VARCHAR(50))
BEGIN
    SELECT a.Accno FROM accounts a WHERE a.CustNo = custno AND a.live = 1 ORDER BY a.AccType, a.Accno;
END$$

CREATE PROCEDURE And_getCustomerAccmdep(custno VARCHAR(50))
BEGIN
    SELECT a.Accno, a.AccType FROM accounts a WHERE a.CustNo = custno AND a.kind = 'deposit' ORDER BY a.AccType, a.Accno;
END$$

CREATE PROCEDURE accounts_of_kind(custno VARCHAR(50), kind VARCHAR(10))
BEGIN
    SELECT a.Accno, a.date1, a.amt, a.date2, a.AccType FROM accounts a WHERE a.CustNo = custno AND a.kind = kind ORDER BY a.AccType, a.Accno;
END$$

CREATE PROCEDURE And_getCustomerAccmrd(custno VARCHAR(50))
BEGIN
    CALL accounts_of_kind(custno, 'RD');
END$$

CREATE PROCEDURE And_getCustomerAccmfd(custno VARCHAR(50))
BEGIN
    CALL accounts_of_kind(custno, 'FD');
END$$

CREATE PROCEDURE And_getCustomerAccmloan(custno VARCHAR(50))
BEGIN
    CALL accounts_of_kind(custno, 'loan');
END$$

CREATE PROCEDURE And_getCustomerAccDetails(custno VARCHAR(50), accno VARCHAR(50), accType VARCHAR(50))
BEGIN
    SELECT a.Accno, a.date1, a.amt, a.intrate, a.AccPeriod, a.AccPScale, a.date2, a.MaturityAmt, a.AccType AS acctype
    FROM accounts a WHERE a.CustNo = custno AND a.Accno = accno AND a.AccType = accType;
END$$

CREATE PROCEDURE And_getTran1(custno VARCHAR(50), accno VARCHAR(50), accType VARCHAR(50))
BEGIN
    SELECT v.Srno, v.Custno, v.AccNo, v.Date1, v.Cr1, v.Dr1, v.Bal1, v.`Int1`, v.LInt1, v.Ocr1, v.Part
    FROM account_transactions v WHERE v.Custno = custno AND v.AccNo = accno AND v.AccType = accType ORDER BY v.Srno;
END$$

CREATE PROCEDURE And_getStatement(custno VARCHAR(50), accno VARCHAR(50), accType VARCHAR(50), fdate DATETIME, tdate DATETIME)
BEGIN
    SELECT v.Srno, v.Custno, v.AccNo, v.Date1, v.Cr1, v.Dr1, v.Bal1, v.`Int1`, v.LInt1, v.Ocr1, v.Part
    FROM account_transactions v WHERE v.Custno = custno AND v.AccNo = accno AND v.AccType = accType
    AND v.Date1 BETWEEN DATE(fdate) AND DATE(tdate) ORDER BY v.Srno;
END$$

CREATE PROCEDURE And_acctotalledger(acc_no VARCHAR(50))
BEGIN
    SELECT ROW_NUMBER() OVER (ORDER BY l.date1) AS srno, l.date1, l.vargani, l.share, l.slp, l.sli, l.ilp, l.ili, l.elp, l.eli, l.rd, l.rdd, l.skm,
           l.vargani + l.share + l.slp + l.sli + l.ilp + l.ili + l.elp + l.eli + l.rd + l.rdd + l.skm AS total
    FROM ledger l WHERE l.CustNo = acc_no ORDER BY l.date1;
END$$

-- EMI chart of a loan of P at R% a year over N months from date1. Row k: Inamt is the interest on the
-- balance before it, Cr the principal repaid, Dr = Cr + Inamt. ltype 1: equal installments (EMI);
-- any other: equal principal.
CREATE PROCEDURE sp_int_EMIChart(date1 DATETIME, P DOUBLE, R DOUBLE, N DOUBLE, ltype INT)
BEGIN
    DECLARE v_rate DOUBLE;
    DECLARE v_emi DOUBLE;
    SET v_rate = R / 1200;
    SET v_emi = IF(v_rate = 0, P / N, P * v_rate * POW(1 + v_rate, N) / (POW(1 + v_rate, N) - 1));
    WITH RECURSIVE months (SrNo) AS (SELECT 1 UNION ALL SELECT SrNo + 1 FROM months WHERE SrNo < N),
    balances AS (
        SELECT SrNo,
               IF(ltype = 1 AND v_rate <> 0, P * POW(1 + v_rate, SrNo - 1) - v_emi * (POW(1 + v_rate, SrNo - 1) - 1) / v_rate, P - (SrNo - 1) * P / N) AS before_row,
               IF(ltype = 1 AND v_rate <> 0, P * POW(1 + v_rate, SrNo) - v_emi * (POW(1 + v_rate, SrNo) - 1) / v_rate, P - SrNo * P / N) AS after_row
        FROM months)
    SELECT b.SrNo, DATE_ADD(DATE(date1), INTERVAL b.SrNo MONTH) AS tDate1, b.before_row - b.after_row AS Cr,
           b.before_row - b.after_row + b.before_row * v_rate AS Dr, b.after_row AS Balance, b.before_row * v_rate AS Inamt
    FROM balances b ORDER BY b.SrNo;
END$$

CREATE PROCEDURE And_Save_Rd(custno VARCHAR(50), rd_amt DOUBLE, deposite_period DOUBLE, rd_interest DOUBLE, amt_after_maturity DOUBLE, first_install_date DATETIME)
BEGIN
    DECLARE v_saved INT;
    INSERT INTO rd_applications (custno, rd_amt, deposite_period, rd_interest, amt_after_maturity, first_install_date)
    SELECT m.Acc_no, rd_amt, deposite_period, rd_interest, amt_after_maturity, DATE(first_install_date) FROM members m WHERE m.Acc_no = custno;
    SET v_saved = ROW_COUNT();
    SELECT r.custno, r.rd_amt, r.deposite_period, r.rd_interest, r.amt_after_maturity, r.first_install_date
    FROM rd_applications r WHERE v_saved > 0 AND r.id = LAST_INSERT_ID();
END$$

CREATE PROCEDURE And_getOnlineRDdetail(custno VARCHAR(50))
BEGIN
    SELECT r.first_install_date AS date1, r.status, r.rd_interest AS Rdint, r.amt_after_maturity AS Matramt, r.deposite_period AS Rdperiod, r.rd_amt AS amt
    FROM rd_applications r WHERE r.custno = custno ORDER BY r.id;
END$$

CREATE PROCEDURE And_getStlDetails(custno VARCHAR(50))
BEGIN
    SELECT d.* FROM stl_details d WHERE d.Custno = custno LIMIT 1;
END$$

CREATE PROCEDURE And_Savestl_loan_apply(custno VARCHAR(50), prelamt VARCHAR(50), prelbal VARCHAR(50), newlamt VARCHAR(50), status VARCHAR(50))
BEGIN
    DELETE FROM stl_consents WHERE stl_consents.CustNo = custno;
    REPLACE INTO stl_applications (CustNo, prelamt, prelbal, newlamt, status)
    SELECT m.Acc_no, prelamt, prelbal, newlamt, status FROM members m WHERE m.Acc_no = custno;
    CALL And_getStlDetails(custno);
END$$

CREATE PROCEDURE stl_send_otp(custno VARCHAR(50), stype VARCHAR(2))
BEGIN
    DECLARE v_gaccno VARCHAR(20);
    DECLARE v_mob VARCHAR(20);
    SELECT g.gaccno, m.phonenumber INTO v_gaccno, v_mob
    FROM stl_applications s JOIN guarantors g ON g.CustNo = s.CustNo AND g.stype = stype JOIN members m ON m.Acc_no = g.gaccno
    WHERE s.CustNo = custno ORDER BY g.accno LIMIT 1;
    IF v_gaccno IS NOT NULL THEN
        REPLACE INTO stl_consents (CustNo, stype, OTP, Mob) VALUES (custno, stype, FLOOR(100000 + RAND() * 900000), v_mob);
    END IF;
    SELECT custno AS CustNo, v_mob AS Mob FROM DUAL WHERE v_gaccno IS NOT NULL;
END$$

CREATE PROCEDURE stl_verify_otp(LOTP BIGINT, custno VARCHAR(50), stype VARCHAR(2))
BEGIN
    DECLARE v_used INT;
    UPDATE stl_consents c SET c.consented = 1, c.OTP = NULL WHERE c.CustNo = custno AND c.stype = stype AND c.OTP = LOTP;
    SET v_used = ROW_COUNT();
    UPDATE stl_applications s SET s.status = '1'
    WHERE s.CustNo = custno AND (SELECT COUNT(*) FROM stl_consents c WHERE c.CustNo = custno AND c.consented = 1) = 2;
    SELECT s.CustNo AS Custno, '1' AS Status, s.newlamt AS stlamt, s.status AS astatus, CONCAT(stype, ' consent recorded') AS r1
    FROM stl_applications s WHERE s.CustNo = custno AND v_used > 0;
END$$

CREATE PROCEDURE And_sendG1otp(CustNo VARCHAR(50))
BEGIN
    CALL stl_send_otp(CustNo, 'G1');
END$$

CREATE PROCEDURE And_verifyG1otp(LOTP BIGINT, CustNo VARCHAR(50))
BEGIN
    CALL stl_verify_otp(LOTP, CustNo, 'G1');
END$$

CREATE PROCEDURE And_sendG2otp(CustNo VARCHAR(50))
BEGIN
    CALL stl_send_otp(CustNo, 'G2');
END$$

CREATE PROCEDURE And_verifyG2otp(LOTP BIGINT, CustNo VARCHAR(50))
BEGIN
    CALL stl_verify_otp(LOTP, CustNo, 'G2');
END$$

DELIMITER ;

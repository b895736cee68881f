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

DELIMITER ;

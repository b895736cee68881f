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

DELIMITER ;

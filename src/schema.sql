-- Back end's database for MariaDB: the tables and the stored procedures that PersonsService calls
-- (through the SQL Server stand-in in stubs/). Loaded by scripts/start.sh into an empty database.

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

DELIMITER $$

CREATE PROCEDURE And_getCustomer1()
BEGIN
    SELECT Acc_no, membername, phonenumber, dob1, retdate, mailid, nominee, bankname, bankbname, bankaccno, bankifsc
    FROM members ORDER BY Acc_no;
END$$

DELIMITER ;

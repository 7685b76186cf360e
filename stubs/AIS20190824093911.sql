-- Stand-in, in PostgreSQL, for the accounting system's center depot database AIS20190824093911:
-- only the functions and the procedure that Common.CenterInfo calls, each computed from small
-- tables of its own, with a few rows to compute from.
CREATE TABLE dbo.Stock (StockNumber varchar(50), ItemNumber varchar(50), ItemName varchar(100), Qty numeric(18,2));
CREATE TABLE dbo.Ledger (AccountNumber varchar(50), Year int, Period int, Explanation varchar(200), Debit numeric(18,2), Credit numeric(18,2));
CREATE TABLE dbo.ItemPrice (ItemNumber varchar(50) PRIMARY KEY, Price numeric(18,2));
CREATE TABLE dbo.BillEntry (BillNumber varchar(50), ItemNumber varchar(50), Qty numeric(18,2), Price numeric(18,2), Amount numeric(18,2));

INSERT INTO dbo.Stock VALUES ('01', 'C-001', 'Compressor 5H14', 12), ('01', 'C-002', 'Compressor 7H15', 3.5), ('02', 'C-001', 'Compressor 5H14', 4);
INSERT INTO dbo.Ledger VALUES ('1004.01', 2019, 1, 'Opening cash', 1000, 0), ('1004.01', 2019, 2, 'Sales', 250.5, 0),
    ('1004.01', 2018, 12, 'Earlier year', 80, 0), ('1004.02', 2019, 1, 'Other account', 0, 40);
INSERT INTO dbo.ItemPrice VALUES ('C-001', 850), ('C-002', 1200);
INSERT INTO dbo.BillEntry VALUES ('XS-001', 'C-001', 2, 0, 0), ('XS-001', 'C-002', 1, 0, 0);

-- The total quantity in a stock.
CREATE FUNCTION dbo.getStockTotal(p_stock varchar) RETURNS numeric LANGUAGE sql AS
$$ SELECT COALESCE(SUM(Qty), 0) FROM dbo.Stock WHERE StockNumber = p_stock $$;

CREATE FUNCTION dbo.getStock(p_stock varchar) RETURNS SETOF dbo.Stock LANGUAGE sql AS
$$ SELECT * FROM dbo.Stock WHERE StockNumber = p_stock ORDER BY ItemNumber $$;

-- The ledger rows of an account number in a year.
CREATE FUNCTION dbo.getDetailtedAccounts(p_year int, p_account numeric) RETURNS SETOF dbo.Ledger LANGUAGE sql AS
$$ SELECT * FROM dbo.Ledger WHERE Year = p_year AND AccountNumber = p_account::text ORDER BY Period $$;

-- Prices each bill entry from the price table.
CREATE PROCEDURE dbo.P_UpdateBillPrice() LANGUAGE sql AS
$$ UPDATE dbo.BillEntry b SET Price = p.Price, Amount = b.Qty * p.Price FROM dbo.ItemPrice p WHERE p.ItemNumber = b.ItemNumber $$;

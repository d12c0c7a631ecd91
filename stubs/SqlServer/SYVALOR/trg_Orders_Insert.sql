CREATE TRIGGER [dbo].[trg_Orders_Insert] ON ORDERS
FOR INSERT
AS
    IF EXISTS (SELECT 1 FROM inserted WHERE QTY < 0)
    BEGIN
        RAISERROR 50006 '음수 수량은 입력할 수 없습니다.'
        ROLLBACK TRANSACTION
    END

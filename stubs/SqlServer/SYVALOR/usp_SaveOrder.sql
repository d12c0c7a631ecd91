CREATE PROCEDURE [dbo].[usp_SaveOrder]
    @OrderNo VARCHAR(20),
    @Qty INT
AS
BEGIN
    IF @Qty <= 0
    BEGIN
        RAISERROR 50001 '수량은 0보다 커야 합니다.'
        RETURN
    END
    UPDATE ORDERS SET QTY = @Qty WHERE ORDER_NO = @OrderNo
END

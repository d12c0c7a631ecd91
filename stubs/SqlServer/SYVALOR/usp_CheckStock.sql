CREATE PROC usp_CheckStock
    @ItemCode VARCHAR(20)
AS
    DECLARE @code INT, @msg VARCHAR(100)
    SELECT @code = 50002, @msg = '재고가 없습니다.'
    IF NOT EXISTS (SELECT 1 FROM STOCK WHERE ITEM_CODE = @ItemCode)
        RAISERROR @code @msg

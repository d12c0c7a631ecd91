CREATE FUNCTION dbo.fn_GetPrice (@ItemCode VARCHAR(20))
RETURNS MONEY
AS
BEGIN
    DECLARE @price MONEY
    SELECT @price = PRICE FROM ITEMS WHERE ITEM_CODE = @ItemCode
    IF @price IS NULL
        RAISERROR 50007 '단가가 없습니다.'
    RETURN @price
END

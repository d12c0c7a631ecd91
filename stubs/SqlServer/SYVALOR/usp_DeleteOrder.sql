CREATE PROCEDURE dbo.usp_DeleteOrder
    @OrderNo VARCHAR(20)
AS
    IF EXISTS (SELECT 1 FROM SHIPMENTS WHERE ORDER_NO = @OrderNo)
        RAISERROR 50003 -- 출고된 주문
            '출고된 주문은 삭제할 수 없습니다.'
    DELETE FROM ORDERS WHERE ORDER_NO = @OrderNo

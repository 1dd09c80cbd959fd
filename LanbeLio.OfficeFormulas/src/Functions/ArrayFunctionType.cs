/*
 * Enumerates the array function types. Members have no explicit values, so they are numbered from
 * zero in the order listed, and inserting or reordering members changes those numbers.
 */
namespace LanbeLio.OfficeFormulas.Functions
{
    public enum ArrayFunctionType
    {
        CIQTRADINGRANGE,
        CIQTRADINGRANGEA,
        CIQTRADINGRANGEM,
        CIQTRADINGRANGEMA,
        CIQTRADINGRANGEQ,
        CIQTRADINGRANGEQA,
        CIQTRADINGRANGEW,
        CIQTRADINGRANGEWA,
        CIQTRADINGRANGEY,
        CIQTRADINGRANGEYA,
        CIQRANGE,
        CIQRANGEA,
        CIQRANGEV,
        CIQRANGEVA,
        CIQMATRIX,
        CIQAGGRANGE,
        CIQAGGRANGEA
    }
}

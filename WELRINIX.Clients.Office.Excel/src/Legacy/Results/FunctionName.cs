/*
 * Names of legacy worksheet functions, numbered implicitly from 0 in declaration order, so
 * inserting a member shifts the value of every later one.
 */
namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
	public enum FunctionName
	{
		MELMEFEN,
		CIQAVG,
		CIQHI,
		CIQLO,
		CIQPC,
		CIQSP,
		CIQTRADINGRANGE,
		CIQTRADINGRANGEA,
		CIQTRADINGRANGEW,
		CIQTRADINGRANGEM,
		CIQTRADINGRANGEMA,
		CIQTRADINGRANGEWA,
		CIQTRADINGRANGEQ,
		CIQTRADINGRANGEQA,
		CIQTRADINGRANGEY,
		CIQTRADINGRANGEYA,
		CIQRANGE,
		CIQRANGEA,
		CIQGETDATE,
		CIQRAND,
		CIQAVAIL,
		CIQDATEADD,
		CIQSPLIT,
		CIQSCREEN,
		CIQRT,
		CIQUPLOAD,
		CIQRANGEV,
		CIQRANGEVA,
		CIQMATRIX,
		CIQAGG,
		CIQAGGRANGE,
		CIQAGGRANGEA
	}
}

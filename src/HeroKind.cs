/// <summary>
/// Hero kinds start at 1, so default(HeroKind) is 0 and matches no member.
/// </summary>
public enum HeroKind
{
    XiongDa	= 1,			//熊大
    GuangTou	=	2,		//光头强
    XiongEr	=	3,			//熊二
	XD_SX		=	4,		//熊大飞天
	GTQ_TZB	=	5,			//光头强
	XD_FBI		=	6,		//熊大FBI
	XE_JC		=	7,		//熊二建筑
	XE_JJ		=	8,		//熊二轿车
}

/*
 * Empty marker classes that KLine.OnSetParameter tests by type to choose the K-line style.
 */
namespace Formula.Functions
{
    class KR : LineBase
    {

    }

    class BAR : LineBase
    {

    }

    class SCLOSE : LineBase
    {

    }

    class MTOW : LineBase
    {

    }


}

/*
 * Empty LineBase marker types; LINETHICK1 through LINETHICK9 all derive from LINETHICK, so a type
 * test against LINETHICK matches every one of them.
 */
namespace Formula.Functions
{
    class LINETHICK : LineBase
    {
        
    }

    class LINETHICK1 : LINETHICK
    {

    }

    class LINETHICK2 : LINETHICK
    {

    }

    class LINETHICK3 : LINETHICK
    {

    }

    class LINETHICK4 : LINETHICK
    {

    }

    class LINETHICK5 : LINETHICK
    {

    }

    class LINETHICK6 : LINETHICK
    {

    }

    class LINETHICK7 : LINETHICK
    {

    }

    class LINETHICK8 : LINETHICK
    {

    }

    class LINETHICK9 : LINETHICK
    {

    }
}

using System;

namespace EltaVan
{
    //Delegate definition for ComboList column
    public delegate void ComboListNotify(int nRowIndex, object o);
}

using System;

namespace EltaVan
{
    //Delegate definition for cell changed delegate.
    public delegate void ChangedDelegate(int nRowIndex, object o);
}

/*
 * Forwards the given connection text to jalneLor.DAT.jalneLor01.getSystemNo and returns its
 * integer result unchanged.
 */
using System;
using System.Data.Entity;
using System.Data.Objects.SqlClient;
using System.ComponentModel.DataAnnotations;

namespace jalneLor.Biz
{
    public class jalneLorBase01
    {
        public int getSystemNo(String tmpConnectionTxt)
        {
            // A new data-layer object is created on each call, and this class keeps no fields
            // between calls.
            return new jalneLor.DAT.jalneLor01().getSystemNo(tmpConnectionTxt);
        }
    }
}

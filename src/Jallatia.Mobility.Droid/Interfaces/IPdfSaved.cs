/*
 * Callback pair that reports whether a PDF save finished or failed with an exception.
 */
using System;
namespace Jallatia.Mobility.Interfaces
{
    public interface IPdfSaved
    {
        void PdfSaveSuccess();
        void PdfSaveFailure(System.Exception ex);
    }
}

namespace Microsoft.Office.Interop.Word { class X {} }
namespace Microsoft.Office.Core { class X {} }

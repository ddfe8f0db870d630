// Namespaces that files of this library import but that hold no types of their own.
namespace Nokia.NtaBlockLibrary.TranslationSupport
{
}

namespace Nokia.NtaBlockLibrary.Properties
{
}

// Stand-in for the Facebook SDK for Unity: the scripts import its namespace and call nothing in it.
namespace Facebook.Unity { }

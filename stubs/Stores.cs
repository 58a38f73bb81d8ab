// Stand-in for the store package that GameManager imports and never calls.
namespace Stores { }

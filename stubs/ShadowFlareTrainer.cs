// Stand-in for the ShadowFlareTrainer package: the scripts import its namespace and call nothing in it.
namespace ShadowFlareTrainer { }

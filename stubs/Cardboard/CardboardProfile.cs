// Stand-in for the Cardboard SDK's viewer profile (a device, not to be had here); no member of it
// is read.
public class CardboardProfile { }

// Stand-in for the tween library (not the library): the eases the scripts use.
public enum GoEaseType {
	Linear,
	SineIn,
	SineOut,
	SineInOut,
	ElasticOut
}

/*
 * Heart is 0 and is the default; Invalid is 2, the last member.
 */
namespace v2.ads {
	public enum VideoRewardType {
		Heart,
		Passport,
		Invalid
	}
}

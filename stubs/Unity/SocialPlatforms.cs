// Stand-in for UnityEngine.SocialPlatforms, which a file imports and nothing calls.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { }
}

/*
 * Contract whose RegistTo returns a string key paired with a MyBuildBundler.
 */
using System.Collections.Generic;

namespace Lanravia
{
    public interface RegMyBuildBundlerInterface
    {
        KeyValuePair<string, MyBuildBundler> RegistTo();
    }
}

using System.Windows;

namespace RigidWall {
    public partial class App : Application {
        
    }
}

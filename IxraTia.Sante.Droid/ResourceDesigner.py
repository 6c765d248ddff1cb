#!/usr/bin/env python3
"""The part of Xamarin.Android's build that numbers the app's resources: Debian's aapt makes R.java from
Properties/AndroidManifest.xml and Resources/ (copied with lower-case file names, as aapt takes them), and the
ids of the types that no Resource*.Designer.cs piece holds become a partial part of the Resource class, named as
the code uses them (Resources/layout/Teaser.xml -> Resource.Layout.Teaser).
Usage: ResourceDesigner.py <project folder> <intermediate folder> <output .cs>"""
import os, re, shutil, subprocess, sys

project, obj, output = sys.argv[1:4]
res, gen = os.path.join(obj, 'res'), os.path.join(obj, 'aapt')
shutil.rmtree(res, ignore_errors=True)
shutil.rmtree(gen, ignore_errors=True)
os.makedirs(gen)
names = {}
for folder in os.listdir(os.path.join(project, 'Resources')):
    os.makedirs(os.path.join(res, folder))
    for file in os.listdir(os.path.join(project, 'Resources', folder)):
        name, extension = os.path.splitext(file)
        names[name.lower()] = name
        shutil.copy(os.path.join(project, 'Resources', folder, file), os.path.join(res, folder, name.lower() + extension))
subprocess.run(['aapt', 'package', '-m', '-J', gen, '-M', os.path.join(project, 'Properties', 'AndroidManifest.xml'), '-S', res,
                '-I', '/usr/share/android-framework-res/framework-res.apk'], check=True)
java = next(open(os.path.join(d, 'R.java')).read() for d, _, files in os.walk(gen) if 'R.java' in files)

lines = ['// Made by ResourceDesigner.py from aapt\'s R.java: the resource ids no Resource*.Designer.cs piece holds.',
         'namespace IxraTia.Sante.Droid', '{', '    public partial class Resource', '    {']
for kind, body in re.findall(r'public static final class (\w+) \{(.*?)\n    \}', java, re.S):
    if kind not in ('drawable', 'id', 'layout'):
        continue
    type = kind.capitalize()
    lines += ['        public partial class ' + type, '        {']
    for name, value in re.findall(r'public static final int (\w+)=(0x[0-9a-f]+);', body):
        lines += ['            // aapt resource value: ' + value,
                  '            public const int %s = %d;' % (names.get(name, name) if kind != 'id' else name, int(value, 16)), '']
    lines += ['            static %s()' % type, '            {', '                global::Android.Runtime.ResourceIdManager.UpdateIdValues();',
              '            }', '', '            private %s()' % type, '            {', '            }', '        }']
lines += ['    }', '}', '']
os.makedirs(os.path.dirname(output), exist_ok=True)
open(output, 'w').write('\n'.join(lines))
